/*
 * Shows the out-of-lives popup and routes the player onward from it. On enable it logs analytics,
 * fades in a dark backdrop on this object's Image, scales the panel `_bg` up and then pulses the
 * `_imageHeartBlur` alpha with two coroutines that hand off to each other. Close returns to the
 * menu, and Watch asks UnityAds to play an ad and gets back either GoodWatch (AddLife(32), then
 * continue the game) or NoWatch (the internet-check window). Each exit shrinks the panel and fades
 * the backdrop, and does its real work only in the fade's completion callback.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewNotEnoughtLifes : MonoBehaviour
{
    [SerializeField] GameObject _bg;
    [SerializeField] Button _buttonClose;
    [SerializeField] Button _buttonWatch;
    [SerializeField] Image _imageHeartBlur;
    [SerializeField] GameController _gameController;
    [SerializeField] UnityAds _unityAds;

    /// <summary>
    /// These handles let each pulse coroutine stop the running one and start the other; only
    /// BlurAlphaMax and BlurAlphaMin use them.
    /// </summary>
    Coroutine MaxBlurAlphaCoroutine;
    Coroutine MinBlurAlphaCoroutine;


    void Start()
    {
        _buttonClose.onClick.AddListener(Close);
        _buttonWatch.onClick.AddListener(Watch);
    }

    private void OnEnable()
    {
        GoogleAnalyticsV3.instance.LogScreen("Window_Not_Enought_Lifes_In_GameScene_01.03");
        GoogleAnalyticsV3.instance.LogEvent("Lost_Level_01.03_", string.Format("With_Number_{0}", TrickUIController.Instance._currentLevel.NumberLevel), "Count", 1);
        WindowControllerTrickShot.Instance.InitializeVideo();
        // The backdrop starts fully transparent and tweens to alpha 119/255 over 0.5 s.
        gameObject.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 119), .5f);
        // The panel starts collapsed and grows to full size over 0.35 s, and the pulse starts only
        // once that growth completes.
        _bg.transform.localScale = new Vector3(0, 0, 0);
        // The pulse steps from the current alpha, and a close can cut it short, so each opening
        // starts it again at 0.7.
        _imageHeartBlur.transform.GetComponent<CanvasGroup>().alpha = 0.7f;
        _bg.transform.DOScale(new Vector3(1, 1, 1), .35f).OnComplete(() =>
        {
            MaxBlurAlphaCoroutine = StartCoroutine(BlurAlphaMax());
        });
    }

    void Close()
    {

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        // Deactivation, the lock clear and both BackToMenu calls wait for the 0.5 s fade, which
        // outlasts the 0.35 s shrink, so the panel has already collapsed.
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete(()=> {
            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
        });

    }

    void Watch()
    {
        // UnityAds decides which callback runs, and the "View Ads" event below is logged when the
        // ad is requested, before either outcome.
        _unityAds.WatchAd(() => GoodWatch(), () => NoWatch());
        GoogleAnalyticsV3.instance.LogEvent("View Ads_27.02", "For Get", "Lifes", 1);

    }

    public void GoodWatch()
    {
        GoogleAnalyticsV3.instance.LogEvent("View_Ads_Was_Completed_Good_01.03", "For Get", "Lifes", 1);

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete(()=> {
            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            // The lives are added before ContinueGameIfWatchVideo runs, so the resumed game
            // already has them.
            GameSceneUIController.Instance.AddLife(32);
            _gameController.ContinueGameIfWatchVideo();
        });
        
    }

    public void NoWatch()
    {
        GoogleAnalyticsV3.instance.LogEvent("No_Internet_Connection_01.03", "For Get","Lifes", 1);

        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        _bg.transform.DOScale(new Vector3(0, 0, 0), .35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), .5f).OnComplete(()=> {
            gameObject.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            // The lock is cleared first because ShowWindow does nothing while
            // Constance.SomeWindowWasOpen is true.
            WindowControllerTrickShot.Instance.ShowWindow("GameCheckInternet");
        });

    }


    /// <summary>
    /// The alpha goes up 0.05 every 0.2 s, and after four steps this coroutine stops itself and
    /// starts BlurAlphaMin. From 0.7 that is 0.75, 0.8, 0.85, 0.9, then back down to 0.7, giving
    /// one 1.6 s cycle that repeats until the object is deactivated.
    /// </summary>
    IEnumerator BlurAlphaMax()
    {
        float stepCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(.2f);
            _imageHeartBlur.transform.GetComponent<CanvasGroup>().alpha += .05f;
            stepCount++;
            // The float counter goes up by whole steps, so the exact comparison with 4 is reached.
            if (stepCount == 4)
            {
                StopCoroutine(MaxBlurAlphaCoroutine);
                MinBlurAlphaCoroutine = StartCoroutine(BlurAlphaMin());
            }
        }
    }

    IEnumerator BlurAlphaMin()
    {
        float stepCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(.2f);
            _imageHeartBlur.transform.GetComponent<CanvasGroup>().alpha -= .05f;
            stepCount++;
            if (stepCount == 4)
            {
                StopCoroutine(MinBlurAlphaCoroutine);
                MaxBlurAlphaCoroutine = StartCoroutine(BlurAlphaMax());
            }
        }
    }
}
