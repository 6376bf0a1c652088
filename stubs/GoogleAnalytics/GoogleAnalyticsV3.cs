// Stand-in for the Google Analytics V3 plug-in: every call goes to the log.
using UnityEngine;

public class GoogleAnalyticsV3
{
    public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

    public void LogScreen(string title)
    {
        Debug.Log("Analytics: screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " = " + value);
    }
}
