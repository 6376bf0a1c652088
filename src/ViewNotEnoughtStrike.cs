/*
 * Shows the out-of-strikes popup, which works like the lives popup but has no pulsing effect.
 * Opening it logs analytics and fades in the backdrop and panel. Close goes back to the menu, and
 * Watch hands GoodWatch and NoWatch to UnityAds as callbacks. GoodWatch grants strikes through
 * AddStrikeForWatchVideo(5) and, unlike the lives and time popups, never calls
 * ContinueGameIfWatchVideo. Each exit path deactivates the window and clears
 * Constance.SomeWindowWasOpen only after the 0.5 s fade completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewNotEnoughtStrike : MonoBehaviour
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
        GoogleAnalyticsV3.instance.LogScreen("Window_Not_Enought_Strike_01.03");
        GoogleAnalyticsV3.instance.LogEvent("Lost_Level_01.03_", string.Format("With_Number_{0}", TrickUIController.Instance._currentLevel.NumberLevel), "Count", 1);
        WindowControllerTrickShot.Instance.InitializeVideo();
        gameObject.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 119), .5f);
        // The panel grows from zero to full scale over 0.35 s, while the backdrop goes from
        // transparent to alpha 119 over 0.5 s.
        _bg.transform.localScale = new Vector3(0, 0, 0);
        _bg.transform.DOScale(new Vector3(1, 1, 1), .35f);
    }


    void Close()
    {

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        // Everything after the fade waits for the callback, so the window stays active and the
        // lock stays set while the close animation plays.
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete( ()=>{

            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
        });
       

    }

    void Watch()
    {
           // Analytics logs the request right away, whether or not the ad is later completed.
           _unityAds.WatchAd(() => GoodWatch(), ()=> NoWatch());
        GoogleAnalyticsV3.instance.LogEvent("View Ads_01.03", "For Get", "Strike", 1);
    }

    public void GoodWatch()
    {
        Debug.Log("GoodWatch");
        GoogleAnalyticsV3.instance.LogEvent("View_Ads_Was_Completed_Good_01.03", "For Get", "Strike", 1);

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete( ()=> {

            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            // Strikes are granted after the window is hidden and the lock is cleared, and any
            // follow-up is left to AddStrikeForWatchVideo.
            GameSceneUIController.Instance.AddStrikeForWatchVideo(5);
        });
      
    }

    public void NoWatch()
    {

        Debug.Log("NoWatch");

        GoogleAnalyticsV3.instance.LogEvent("No_Internet_Connection_01.03", "For Get","Strike", 1);

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete( ()=>{

            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            // The lock is released just before this call, which ShowWindow requires in order to
            // open anything.
            WindowControllerTrickShot.Instance.ShowWindow("GameCheckInternet");
        });
        
    }
}
