/*
 * Shows the out-of-time popup, which has the same open, close and ad flow as the other two popups.
 * Opening it logs analytics and animates the backdrop and panel in. Close returns to the menu.
 * When an ad is completed, GoodWatch calls AddTimeForWatchVideo(50) and then
 * ContinueGameIfWatchVideo; a failed ad leads to the internet-check window. Each path hides the
 * window and clears Constance.SomeWindowWasOpen inside the fade's completion callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewNotEnoughtTime : MonoBehaviour
{

    [SerializeField] GameObject _bg;
    [SerializeField] Button _buttonClose;
    [SerializeField] Button _buttonWatch;
    [SerializeField] GameController _gameController;
    [SerializeField] UnityAds _unityAds;

    void Start()
    {
        _buttonClose.onClick.AddListener(Close);
        _buttonWatch.onClick.AddListener(Watch);
    }

    private void OnEnable()
    {
        GoogleAnalyticsV3.instance.LogScreen("Window_Not_Enought_Time_01.03");
        GoogleAnalyticsV3.instance.LogEvent("Lost_Level_01.03_", string.Format("With_Number_{0}", TrickUIController.Instance._currentLevel.NumberLevel), "Count", 1);
        WindowControllerTrickShot.Instance.InitializeVideo();
        gameObject.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        // The backdrop fades from transparent to alpha 119 in 0.5 s, and the panel scales from
        // zero to one in 0.35 s.
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 119), .5f);
        _bg.transform.localScale = new Vector3(0, 0, 0);
        _bg.transform.DOScale(new Vector3(1, 1, 1), .35f);
    }


    void Close()
    {

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        // The window is deactivated and the menu is loaded only after the backdrop fade ends.
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete( ()=> {

            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
        });
      
    }

    void Watch()
    {
           // UnityAds calls back GoodWatch or NoWatch, and the event below is logged when the
           // request is made.
           _unityAds.WatchAd(() => GoodWatch(), () => NoWatch());
        GoogleAnalyticsV3.instance.LogEvent("View Ads_01.03", "For Get", "Time", 1);
    }

    public void GoodWatch()
    {
        GoogleAnalyticsV3.instance.LogEvent("View_Ads_Was_Completed_Good_01.03", "For Get", "Time", 1);

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        // Unlike the other exits here, this one plays only the CloseWindow sound.
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete( ()=> {

            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            // Time is added before the game is resumed, so play restarts with the extra time
            // already counted.
            GameSceneUIController.Instance.AddTimeForWatchVideo(50);
            _gameController.ContinueGameIfWatchVideo();
        });
     
    }

    public void NoWatch()
    {
        GoogleAnalyticsV3.instance.LogEvent("No_Internet_Connection_01.03", "For Get","Time", 1);

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete(()=> {

            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            // Constance.SomeWindowWasOpen was cleared just above, which lets ShowWindow open the
            // internet-check window.
            WindowControllerTrickShot.Instance.ShowWindow("GameCheckInternet");
        });
       
    }
}
