/*
 * Runs a full-screen loading overlay that covers transitions between the menu and a game level.
 * StartGameLevel, ResturtLevel and BackToMenu each turn camera scrolling off, set which camera's
 * AudioListener is on, scale and activate this object, and start a timed coroutine. Activation
 * runs OnEnable, which resets eight circle sprites and plays them as a staggered pulse while the
 * level is created, recreated or destroyed behind the overlay. After 4.8 seconds the matching
 * coroutine (StartGame, StartGameNew or Menu) hides the overlay, sets the listeners and clears
 * Constance.SomeWindowWasOpen. The two game paths then call WhiteBallController.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SinteticPreloader : MonoBehaviour
{

    [SerializeField] private GameObject _menu;
    [SerializeField] private GameObject _prefabGame;
    [SerializeField] private GameObject _bg;
    [SerializeField] private GameObject _topPanel;

    [SerializeField] private Camera _cameraMenu;
    [SerializeField] private Sprite _spriteBG_1;
    [SerializeField] private Sprite _spriteBG_2;

    [SerializeField] private Camera _cameraPreloader;
    [SerializeField] private Camera m_CameraListenerMenu;
    [SerializeField] private Camera m_CameraListenerPreloader;

    /// <summary>
    /// Eight circle sprites that Loading pulses one after another; OnEnable puts each back to scale
    /// 0.25 and alpha 30 of 255 before every run.
    /// </summary>
    [SerializeField] private GameObject _krug_1, _krug_2, _krug_3, _krug_4, _krug_5, _krug_6, _krug_7, _krug_8;
    [SerializeField] private GameObject _containerKrug;

    /// <summary>
    /// Assigned in Awake; if more than one instance wakes, the last one assigned wins.
    /// </summary>
    public static SinteticPreloader Instance;

    /// <summary>
    /// Holds whichever of StartGame or StartGameNew was started last; those coroutines pass it to
    /// StopCoroutine.
    /// </summary>
    Coroutine StartGameLevelCoroutine;
    Coroutine BackMenuCoroutine;
    Coroutine AnimationLampsCoroutine;

    GameObject _game;

    private void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        transform.position = new Vector3(0, 0, transform.position.z);
        // Every activation starts from the same resting state, alpha 30 of 255 and scale 0.25,
        // which are the values Loading returns each circle to.
        _krug_1.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_2.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_3.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_4.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_5.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_6.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_7.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
        _krug_8.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);

        _krug_1.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_2.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_3.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_4.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_5.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_6.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_7.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        _krug_8.transform.localScale = new Vector3(0.25f, 0.25f, 1);

        // Runs on each activation, so every StartGameLevel, ResturtLevel or BackToMenu call
        // replays the pulse.
        StartCoroutine(Loading());
    }
    /// <summary>
    /// Plays the pulse once, not in a loop. After a 0.5 s delay, each circle in turn fades to
    /// opaque over 1 s while growing to 0.27 over 0.35 s, then fades back to alpha 30 over 1.2 s
    /// and shrinks to 0.25. Starts are 0.35 s apart, so circle 8 begins at 0.5 + 7 × 0.35 = 2.95 s
    /// and is back at rest at 2.95 + 0.35 + 1.2 = 4.5 s, just before the 4.8 s hide.
    /// </summary>
    IEnumerator Loading()
    {
        yield return new WaitForSeconds(0.5f);

        float TimeWait = 0.35f;
        float TimerScale = 0.35f;
        // Multiplier on the fade-back duration: 1 × 1.2 = 1.2 s.
        float Mnoz = 1.2f;

        _krug_1.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        // The fade back is started from OnComplete of the scale tween, 0.35 s in, while the 1 s
        // fade-in started on the line above is still running.
        _krug_1.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_1.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_1.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        // TimeWait equals TimerScale, so the next circle starts just as this one begins shrinking.
        yield return new WaitForSeconds(TimeWait);

        _krug_2.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_2.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_2.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_2.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        yield return new WaitForSeconds(TimeWait);

        _krug_3.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_3.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_3.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_3.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        yield return new WaitForSeconds(TimeWait);

        _krug_4.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_4.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_4.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_4.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        yield return new WaitForSeconds(TimeWait);

        _krug_5.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_5.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_5.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_5.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        yield return new WaitForSeconds(TimeWait);


        _krug_6.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_6.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_6.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_6.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        yield return new WaitForSeconds(TimeWait);


        _krug_7.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_7.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_7.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_7.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });
        yield return new WaitForSeconds(TimeWait);


        // No wait follows the last circle, so the coroutine ends at 2.95 s while its tweens keep
        // running.
        _krug_8.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 255), 1);
        _krug_8.transform.DOScale(new Vector3(0.27f, 0.27f, 1), TimerScale).OnComplete(() =>
        {
            _krug_8.transform.GetComponent<SpriteRenderer>().DOColor(new Color32(255, 255, 255, 30), 1 * Mnoz);
            _krug_8.transform.DOScale(new Vector3(0.25f, 0.25f, 1), TimerScale);
        });

    }
    /// <summary>
    /// Swaps the background sprite every second without end; each pass through the loop is two full
    /// BG_2/BG_1 cycles, and the loop ends only when the coroutine is stopped or this object is
    /// deactivated.
    /// </summary>
    IEnumerator SpriteChange()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            _bg.transform.GetComponent<SpriteRenderer>().sprite = _spriteBG_2;
            yield return new WaitForSeconds(1.0f);
            _bg.transform.GetComponent<SpriteRenderer>().sprite = _spriteBG_1;
            yield return new WaitForSeconds(1.0f);
            _bg.transform.GetComponent<SpriteRenderer>().sprite = _spriteBG_2;
            yield return new WaitForSeconds(1.0f);
            _bg.transform.GetComponent<SpriteRenderer>().sprite = _spriteBG_1;
        }
    }

    public void StartGameLevel()
    {
        // Scrolling stays off after this; of the hide coroutines, only Menu sets CanScroll back to
        // true.
        ScrollZoomCamera.Instance.CanScroll = false;
        // Unity expects a single active AudioListener, so the menu camera's listener is turned off
        // before the preloader camera's is turned on.
        m_CameraListenerMenu.GetComponent<AudioListener>().enabled = false;
        m_CameraListenerPreloader.GetComponent<AudioListener>().enabled = true;

        transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        _bg.transform.localScale = new Vector3(0.4860221f, 0.4896978f, 1f);
        // The object must be active before StartCoroutine, since Unity cannot start coroutines on
        // an inactive object; activating it also runs OnEnable and the pulse.
        gameObject.SetActive(true);
        // Stored so StartGame can stop it by handle; StartGame hides the overlay after 1.8 + 3 =
        // 4.8 s.
        StartGameLevelCoroutine = StartCoroutine(StartGame());

        StartCoroutine(CreateLevel());

    }
    /// <summary>
    /// Instantiates and activates the level in the frame it is called, so the level is built behind
    /// the overlay at once rather than after the wait.
    /// </summary>
    IEnumerator CreateLevel()
    {
        GameObject newLevel = Instantiate(_prefabGame);
        newLevel.SetActive(true);

        yield return new WaitForSeconds(4f);

    }

    public void BackToMenu()
    {


        ScrollZoomCamera.Instance.CanScroll = false;
        // Only the menu listener is switched on here; the preloader listener is turned off later,
        // in Menu.
        m_CameraListenerMenu.GetComponent<AudioListener>().enabled = true;

        ScrollZoomCamera.Instance.CanScroll = false;
        // Copies the menu camera's zoom and position so the screen covers whatever part of the
        // menu is currently in view; the position is set once OnEnable has recentred it.
        _cameraPreloader.orthographicSize = _cameraMenu.orthographicSize;
        _menu.SetActive(true);

        // Scale 1 pairs with the copied menu-camera zoom, while the game paths use 1.3.
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        _bg.transform.localScale = new Vector3(0.4860221f, 0.4896978f, 1f);
        gameObject.SetActive(true);
        gameObject.transform.position = new Vector3(_cameraMenu.transform.position.x, _cameraMenu.transform.position.y, gameObject.transform.position.z);
        // Unity names an instantiated copy after its prefab plus "(Clone)", so this finds the
        // running level by name; GameObject.Find returns only active objects and only the first
        // match.
        GameObject runningLevel = GameObject.Find("GameTrickShot(Clone)");
        Destroy(runningLevel);
        // Menu hides the overlay and gives scrolling and audio back to the menu after 4.8 s.
        BackMenuCoroutine = StartCoroutine(Menu());
        _menu.SetActive(true);
    }

    /// <summary>
    /// Same opening as StartGameLevel, but the running level is destroyed and rebuilt rather than
    /// created fresh.
    /// </summary>
    public void ResturtLevel()
    {

        ScrollZoomCamera.Instance.CanScroll = false;
        m_CameraListenerMenu.GetComponent<AudioListener>().enabled = false;
        m_CameraListenerPreloader.GetComponent<AudioListener>().enabled = true;

        transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        _bg.transform.localScale = new Vector3(0.4860221f, 0.4896978f, 1f);
        gameObject.SetActive(true);
        GameObject oldLevel = GameObject.Find("GameTrickShot(Clone)");
        // Destroy takes effect at the end of the frame, so the Find in ResturtCoroutine, which
        // runs up to its first yield during this call, still sees this object.
        Destroy(oldLevel);
        StartGameLevelCoroutine = StartCoroutine(StartGameNew());
        StartCoroutine(ResturtCoroutine());
    }
    /// <summary>
    /// Timeline from the call: the old level is removed, a new copy is instantiated at 1 s and
    /// activated at 2 s, while StartGameNew hides the overlay at 4.8 s.
    /// </summary>
    IEnumerator ResturtCoroutine()
    {
        GameObject oldLevel = GameObject.Find("GameTrickShot(Clone)");
        if (oldLevel != null)
        {
            Destroy(oldLevel);
        }
        yield return new WaitForSeconds(1f);
        GameObject newLevel = Instantiate(_prefabGame);
        yield return new WaitForSeconds(1f);

        newLevel.SetActive(true);

    }

    /// <summary>
    /// Keeps the overlay up for 1.8 + 3 = 4.8 s, then calls EnableInFormation on the top panel
    /// before hiding the overlay, re-enabling scrolling and swapping the listeners back.
    /// </summary>
    IEnumerator Menu()
    {
        ScrollZoomCamera.Instance.CanScroll = false;
        yield return new WaitForSeconds(1.8f);
        yield return new WaitForSeconds(3f);

        _topPanel.GetComponent<TopPanelMenu>().EnableInFormation();

        // Deactivating stops this object's coroutines, but the rest of the current step still runs
        // in the same frame, so the lines below are reached.
        gameObject.SetActive(false);
        ScrollZoomCamera.Instance.CanScroll = true;
        m_CameraListenerPreloader.GetComponent<AudioListener>().enabled = false;
        m_CameraListenerMenu.GetComponent<AudioListener>().enabled = true;
        ScrollZoomCamera.Instance.CanScroll = true;
        if (BackMenuCoroutine != null) StopCoroutine(BackMenuCoroutine);

        Constance.SomeWindowWasOpen = false;
    }

    /// <summary>
    /// Same timing and effect as StartGame; ResturtLevel starts this one in place of StartGame.
    /// </summary>
    IEnumerator StartGameNew()
    {
        yield return new WaitForSeconds(1.8f);
        yield return new WaitForSeconds(3f);


        gameObject.SetActive(false);
        m_CameraListenerPreloader.GetComponent<AudioListener>().enabled = false;

        if (StartGameLevelCoroutine != null) StopCoroutine(StartGameLevelCoroutine);

        Constance.SomeWindowWasOpen = false;
        WhiteBallController.Instance.ActiveCueInBoardAndCueCamera();
    }
    /// <summary>
    /// Ends the StartGameLevel cover: after 4.8 s it hides the overlay and turns off its listener,
    /// leaving the menu listener and scrolling off. It then resets SomeWindowWasOpen and calls
    /// WhiteBallController.Instance.
    /// </summary>
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1.8f);


        yield return new WaitForSeconds(3f);

        gameObject.SetActive(false);

        m_CameraListenerPreloader.GetComponent<AudioListener>().enabled = false;

        if (StartGameLevelCoroutine != null) StopCoroutine(StartGameLevelCoroutine);



        Constance.SomeWindowWasOpen = false;
        WhiteBallController.Instance.ActiveCueInBoardAndCueCamera();
    }
}
