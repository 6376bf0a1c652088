/*
 * Window whose main button plays an ad through WatchAd. Enabling it logs the screen, locks map
 * scrolling, fades in the backdrop, pops the content and then the close button, and starts two
 * endless coroutines: one turns the ray image, and the other pulses the heart glow by handing off
 * between BlurAlphaMax and BlurAlphaMin. Good, No and Close each shrink the window and, after the
 * 1.3 s fade, clear the shared window-open flag and deactivate the object. Good and No then open a
 * follow-up window by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewWindowNoLifeToStartLevel : MonoBehaviour
{
    [SerializeField] private Canvas _canvas;
    [SerializeField] private Button _buttonShowAdvertising;
    [SerializeField] private Button _buttonClose;
    
    [SerializeField] private Image _bgWindow;
    [SerializeField] private GameObject _block;
    [SerializeField] private Image _heartBlur;
    [SerializeField] private UnityAds _unityAds;
    [SerializeField] private GameObject _luch;
    /// <summary>
    /// Each pulse half stops itself through its own stored handle and saves the handle of the half
    /// it starts, so these fields must always hold the currently running runs.
    /// </summary>
    private Coroutine MaxBlurAlphaCoroutine;
    private Coroutine MinBlurAlphaCoroutine;
    private Coroutine RotateLuchCoroutine;

    void Start()
    {
        _buttonShowAdvertising.onClick.AddListener(AddLives);
        _buttonClose.onClick.AddListener(Close);
    }
    private void OnEnable()
    {
            // The screen is logged every time the window is enabled, not just the first time.
            GoogleAnalyticsV3.instance.LogScreen("Window_Add_Lifes_In_Map_01.03");

        _canvas.sortingLayerName = "Map";
        ScrollZoomCamera.Instance.CanScroll = false;


        _bgWindow.color = new Color32(0, 0, 0, 0);
        _block.transform.localScale = new Vector3(0, 0, 0);
        // The close button starts hidden and grows only after the block's overshoot finishes.
        _buttonClose.gameObject.transform.localScale = new Vector3(0, 0, 0);

        _bgWindow.DOColor(new Color32(0, 0, 0, 203), 1.5f).OnComplete(() =>
        {
        }
        );
        SoundManager.Instance.PlaySound(SoundManager.Instance.ShowWindow, 1);
        _block.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f).OnComplete(() =>
        {
            _block.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
            _buttonClose.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.45f);
        });
        // The alpha starts at 0.7 and the pulse swings it up to 0.9 and back: four +0.05 steps up
        // and four down, each 0.2 s apart.
        _heartBlur.transform.GetComponent<CanvasGroup>().alpha = 0.7f;
        MaxBlurAlphaCoroutine = StartCoroutine(BlurAlphaMax());
        RotateLuchCoroutine = StartCoroutine(RotateLuch());
    }
    /// <summary>
    /// Turns the ray 1 degree about z every 0.15 s, roughly 6.7 degrees per second, until it is
    /// stopped or the object is deactivated.
    /// </summary>
    private IEnumerator RotateLuch()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.15f);
            _luch.transform.Rotate(0, 0, 1);
        }
    }
    private void Rotate()
    {
        Quaternion newRotation = _luch.transform.rotation;
        float rot = _luch.transform.rotation.z + 5;
        newRotation.eulerAngles = new Vector3(0f, 0f, rot);
        _luch.transform.rotation = newRotation;
    }
    /// <summary>
    /// Raises the glow alpha by 0.05 every 0.2 s. On the fourth step it stops itself and starts
    /// BlurAlphaMin, which mirrors it downward, so the two halves alternate every 0.8 s.
    /// </summary>
    private IEnumerator BlurAlphaMax()
    {
        float stepCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            // The CanvasGroup is looked up on every step, so the heart blur must carry one or this
            // line throws.
            _heartBlur.transform.GetComponent<CanvasGroup>().alpha += 0.05f;
            stepCount += 1;
            // stepCount only holds whole numbers, so the float comparison with 4 is exact.
            if(stepCount == 4)
            {
                StopCoroutine(MaxBlurAlphaCoroutine);
                MinBlurAlphaCoroutine = StartCoroutine(BlurAlphaMin());
            }
        }
    }
    private IEnumerator BlurAlphaMin()
    {
        float stepCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            _heartBlur.transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            stepCount += 1;
            if(stepCount == 4)
            {
                // This works only because BlurAlphaMax stored this run's handle in
                // MinBlurAlphaCoroutine when it started it.
                StopCoroutine(MinBlurAlphaCoroutine);
                MaxBlurAlphaCoroutine = StartCoroutine(BlurAlphaMax());
            }
        }
    }
    /// <summary>
    /// Stops only the ray rotation; the alpha pulse keeps running until a callback deactivates the
    /// window.
    /// </summary>
    private void AddLives()
    {
        GoogleAnalyticsV3.instance.LogEvent("View Ads_01.03", "For Get", "Lifes", 1);
        // Good and No are handed over as the two outcome callbacks; when each one fires is decided
        // inside UnityAds.
        _unityAds.WatchAd(Good, No);
        if (RotateLuchCoroutine != null)
        {
            StopCoroutine(RotateLuchCoroutine);
        }
    }
    /// <summary>
    /// Runs the close sequence, and after the fade it clears the flag and deactivates this object
    /// before asking WindowController to show the next window.
    /// </summary>
    public void Good()
    {
        GoogleAnalyticsV3.instance.LogEvent("View_Ads_Was_Completed_Good_01.03", "For Get", "Lifes", 1);
      
        // Scrolling is unlocked at once, not when the fade ends.
        ScrollZoomCamera.Instance.CanScroll = true;
        // The close button shrinks in 0.3 s, ahead of the block's 0.7 s and the backdrop's 1.3 s.
        _buttonClose.gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f);
        _bgWindow.DOColor(new Color32(0, 0, 0, 0), 1.3f).OnComplete(() =>
        {
          
            Constance.SomeWindowWasOpen = false;
            gameObject.SetActive(false);
            WindowController.Instance.ShowWindow("CongratulationsGetLifeWindow");
        }
        );
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        _block.transform.DOScale(new Vector3(0f, 0f, 0f), 0.7f);
    }
    /// <summary>
    /// Same sequence as Good, but it also stops the rotation (already stopped if AddLives ran) and
    /// opens a different window by name.
    /// </summary>
    public void No()
    {
        GoogleAnalyticsV3.instance.LogEvent("No_Internet_Connection_01.03", "For Get", "Lifes", 1);
        if (RotateLuchCoroutine != null)
        {
            StopCoroutine(RotateLuchCoroutine);
        }
        ScrollZoomCamera.Instance.CanScroll = true;
        _buttonClose.gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f);
        _bgWindow.DOColor(new Color32(0, 0, 0, 0), 1.3f).OnComplete(() =>
        {
       
            Constance.SomeWindowWasOpen = false;
            gameObject.SetActive(false);
            WindowController.Instance.ShowWindow("CheckYouInternetConnection");
        }
        );
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        _block.transform.DOScale(new Vector3(0f, 0f, 0f), 0.7f);
    }
    /// <summary>
    /// Does not stop the coroutines itself; deactivating the object at the end of the fade ends
    /// them.
    /// </summary>
    private void Close()
    {
        ScrollZoomCamera.Instance.CanScroll = true;
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        _buttonClose.gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f);
        _bgWindow.DOColor(new Color32(0, 0, 0, 0), 1.3f).OnComplete(() =>
        {
        
            Constance.SomeWindowWasOpen = false;
            gameObject.SetActive(false);
        }
        );
        _block.transform.DOScale(new Vector3(0f, 0f, 0f), 0.7f);
    }
}
