/*
 * Drives one level marker on the map. On each enable it reads the level's row through DataService
 * to learn whether the level is open and how many stars it earned. It then sets the marker sprite,
 * the green and current lights and the three star sprites to match ProfilePlayer's last open
 * level. A short tap on an open marker opens level select through TrickUIController, as long as
 * ScrollZoomCamera allows scrolling and is nearly still. HideCurrentLight and
 * AnimationCurrentLight flatten the current light and later resize it before MenuController opens
 * the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EachLevel : MonoBehaviour , IPointerDownHandler , IPointerUpHandler {
    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    private SpriteRenderer _spriteStart_1;
    [SerializeField]
    private SpriteRenderer _spriteStart_2;
    [SerializeField]
    private SpriteRenderer _spriteStart_3;
    [SerializeField]
    private int _numberLevel;
    [SerializeField]
    private GameObject _greenLight;
    [SerializeField]
    private GameObject _currentLight;
    /// <summary>
    /// Set by a pointer-down and cleared by pointer-up; WaitOpenWindow reads it 0.2 s after the
    /// press to tell a tap from a hold.
    /// </summary>
    bool CanOpenWindowSelect { get; set; }
    /// <summary>
    /// Public level number used by the win-star check and the light animation, while the database
    /// lookup and the level select window use _numberLevel.
    /// </summary>
    public int NumberLevel;
    private bool _open;
    private int _countStar;
    private void OnEnable() {
        CanOpenWindowSelect = false;
        // Each row overwrites the two fields, so the last row wins; with no rows, _open and
        // _countStar keep their earlier values (false and 0 on the first enable).
        DataService ds = new DataService(Constance.NameDataBase);
        var levelRows = ds.GetLevel(_numberLevel);
        foreach (LevelsModel levelRow in levelRows)
        {
            _open = levelRow.open;
            _countStar =levelRow.countStar;
        }
        if (_open) {
            // Level 1 on the very first start runs the intro coroutine instead of simply showing
            // the sprite; both sides of & are always evaluated.
            if(ProfilePlayer.GetLastOpenLevel == 1 & ProfilePlayer.GetFirstStart)
                StartCoroutine(ShowAnimationFirstLevel());
            else
                GetComponent<SpriteRenderer>().enabled = true;
            // The level equal to the last open one shows no stars and no green light. Its current
            // light is turned on here except for level 1, whose light ShowAnimationFirstLevel
            // turns on after its delay.
            if (_numberLevel == ProfilePlayer.GetLastOpenLevel) {
                if(_greenLight != null)
                _greenLight.SetActive(false);
                if (ProfilePlayer.GetLastOpenLevel != 1)
                    if (_currentLight != null)
                        _currentLight.SetActive(true);
                _spriteStart_1.gameObject.SetActive(false);
                _spriteStart_2.gameObject.SetActive(false);
                _spriteStart_3.gameObject.SetActive(false);
            }
            else {
                    // After a win, the level just before the last open one hides its stars now and
                    // lets ShowStar show them later. With last open level 122 this path is skipped
                    // and the stars are set at once below.
                    if (Constance.Wins && ProfilePlayer.GetLastOpenLevel != 122 && NumberLevel == ProfilePlayer.GetLastOpenLevel - 1) {
                        if (_greenLight != null)
                            _greenLight.SetActive(true);
                        if (_currentLight != null)
                            _currentLight.SetActive(false);
                        _spriteStart_1.gameObject.SetActive(false);
                        _spriteStart_2.gameObject.SetActive(false);
                    _spriteStart_3.gameObject.SetActive(false);
                        StartCoroutine(ShowStar());
                    }
                    else {
                        if (_greenLight != null)
                            _greenLight.SetActive(true);
                        if (_currentLight != null)
                            _currentLight.SetActive(false);
                        // Stars shown equal _countStar, in order 1, 2, 3; for example 2 turns on
                        // the first two. A count outside 0..3 matches no case and leaves the stars
                        // as they were.
                        switch (_countStar) {
                            case 0: {
                                    _spriteStart_1.gameObject.SetActive(false);
                                    _spriteStart_2.gameObject.SetActive(false);
                                    _spriteStart_3.gameObject.SetActive(false);
                                    break;
                                }
                            case 1: {
                                    _spriteStart_1.gameObject.SetActive(true);
                                    _spriteStart_2.gameObject.SetActive(false);
                                    _spriteStart_3.gameObject.SetActive(false);
                                    break;
                                }
                            case 2: {
                                    _spriteStart_1.gameObject.SetActive(true);
                                    _spriteStart_2.gameObject.SetActive(true);
                                    _spriteStart_3.gameObject.SetActive(false);
                                    break;
                                }
                            case 3: {
                                    _spriteStart_1.gameObject.SetActive(true);
                                    _spriteStart_2.gameObject.SetActive(true);
                                    _spriteStart_3.gameObject.SetActive(true);
                                    break;
                                }
                        }
                    }
                }
        }
        else {
            // A locked level shows no stars or lights. Its sprite is hidden only when it lies
            // beyond the last open level, so a locked level at or below it stays visible.
            _spriteStart_1.gameObject.SetActive(false);
            _spriteStart_2.gameObject.SetActive(false);
            _spriteStart_3.gameObject.SetActive(false);
            if(_greenLight != null)
                _greenLight.SetActive(false);
            if( _currentLight != null)
            _currentLight.SetActive(false);
            if (_numberLevel > ProfilePlayer.GetLastOpenLevel)
                GetComponent<SpriteRenderer>().enabled = false;
            else
                GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    /// <summary>
    /// Waits 5.8 s, then shows _countStar stars at a scale picked from the last open level: 1 for
    /// levels 1..24, 1.2 for 25..121, and 0 otherwise. Each star's scale is zeroed before it is
    /// activated and then set to that scale in the same frame.
    /// </summary>
    IEnumerator ShowStar() {
        yield return new WaitForSeconds(5.8f);
        float ResultScale = 0f;
        if (ProfilePlayer.GetLastOpenLevel >= 1 & ProfilePlayer.GetLastOpenLevel <= 24) {
            ResultScale = 1f;
        }
        if (ProfilePlayer.GetLastOpenLevel > 24 & ProfilePlayer.GetLastOpenLevel <= 121) {
            ResultScale = 1.2f;
        }
        switch (_countStar) {
            case 0: {
                    _spriteStart_1.gameObject.SetActive(false);
                    _spriteStart_2.gameObject.SetActive(false);
                    _spriteStart_3.gameObject.SetActive(false);
                    break;
                }
            case 1: {
                    _spriteStart_2.gameObject.SetActive(false);
                    _spriteStart_3.gameObject.SetActive(false);
                    _spriteStart_1.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                    _spriteStart_1.gameObject.SetActive(true);
                    _spriteStart_1.transform.localScale = new Vector3(ResultScale, ResultScale, ResultScale);
                    break;
                }
            case 2: {
                    _spriteStart_3.gameObject.SetActive(false);
                    _spriteStart_1.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                    _spriteStart_2.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                    _spriteStart_1.gameObject.SetActive(true);
                    _spriteStart_2.gameObject.SetActive(true);
                    _spriteStart_1.transform.localScale = new Vector3(ResultScale, ResultScale, ResultScale);
                    _spriteStart_2.transform.localScale = new Vector3(ResultScale, ResultScale, ResultScale);
                    break;
                }
            case 3: {
                    _spriteStart_1.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                    _spriteStart_2.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                    _spriteStart_3.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                    _spriteStart_1.gameObject.SetActive(true);
                    _spriteStart_2.gameObject.SetActive(true);
                    _spriteStart_3.gameObject.SetActive(true);
                    _spriteStart_1.transform.localScale = new Vector3(ResultScale, ResultScale, ResultScale);
                    _spriteStart_2.transform.localScale = new Vector3(ResultScale, ResultScale, ResultScale);
                    _spriteStart_3.transform.localScale = new Vector3(ResultScale, ResultScale, ResultScale);
                    break;
                }
        }
    }
    /// <summary>
    /// Shows the marker at once and keeps the current light off for 7.9 s in total. Then it lights
    /// it and opens level select for level 1.
    /// </summary>
    IEnumerator ShowAnimationFirstLevel() {
        SpriteRenderer spriteRendererStart = transform.gameObject.transform.GetComponent<SpriteRenderer>();
        spriteRendererStart.enabled = true;
        if(_currentLight != null)
        _currentLight.SetActive(false);
        yield return new WaitForSeconds(6.9f);
        yield return new WaitForSeconds(1f);
        if(_currentLight != null)
        _currentLight.SetActive(true);
        TrickUIController.Instance.OpenWindowLevelSelect(1);
    }
    /// <summary>
    /// Activates the current light with zero height so AnimationCurrentLights can later set its
    /// full scale.
    /// </summary>
    public void HideCurrentLight() {
        _currentLight.transform.localScale = new Vector3(1f,0f, 1f);
        _currentLight.SetActive(true);
    }
    public void AnimationCurrentLight() {
        StartCoroutine(AnimationCurrentLights());
    }
    /// <summary>
    /// After 0.1 s, picks a size from NumberLevel's range and sets all three scale axes to
    /// Finish_Y; level 30 gives 1.3, level 10 gives 0.8, and outside 1..121 it stays 0.
    /// MenuController.OpenNextLevel is called only after the scale is set.
    /// </summary>
    IEnumerator AnimationCurrentLights() {
        yield return new WaitForSeconds(0.1f);
        float Start_X = 0;
        float Start_Y = 0;
        float Finish_X = 0;
        float Finish_Y = 0;
        if (NumberLevel >= 1 & NumberLevel <= 24) {
            Start_X = 1.15f;
            Start_Y = 1.65f;
            Finish_X = 1f;
            Finish_Y = 0.8f;
        }
        if (NumberLevel >= 25 & NumberLevel <= 51) {
            Start_X = 1.5f;
            Start_Y = 1.8f;
            Finish_X = 1.3f;
            Finish_Y = 1.3f;
        }
        if (NumberLevel >= 52 & NumberLevel <= 76) {
            Start_X = 1.5f;
            Start_Y = 1.8f;
            Finish_X = 1.3f;
            Finish_Y = 1.3f;
        }
        if (NumberLevel >= 77 & NumberLevel <= 121) {
            Start_X = 1.4f;
            Start_Y = 1.7f;
            Finish_X = 1.4f;
            Finish_Y = 1.4f;
        }
        _currentLight.transform.localScale = new Vector3(Finish_Y,Finish_Y, Finish_Y);
        MenuController.Instance.OpenNextLevel();
    }
    /// <summary>
    /// A press arms a tap only when scrolling is allowed, the level is open and the camera speed is
    /// 0.2 or less, so a press while the map still glides is ignored.
    /// </summary>
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
        if (ScrollZoomCamera.Instance.CanScroll && _open && ScrollZoomCamera.Instance.CheckCameraVelocity <= 0.2f) {
            CanOpenWindowSelect = true;
            StartCoroutine(WaitOpenWindow());
        }
    }

    /// <summary>
    /// Releasing clears the flag; if this happens within 0.2 s of the press, WaitOpenWindow sees
    /// false and opens the window.
    /// </summary>
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
        if (CanOpenWindowSelect)
            CanOpenWindowSelect = false;
    }
    /// <summary>
    /// Opens the window only for a release within 0.2 s; a longer hold leaves the flag true and
    /// nothing opens. On opening it moves the canvas to the Map sorting layer and turns off map
    /// scrolling, which stays off until CanScroll is set true again.
    /// </summary>
    IEnumerator WaitOpenWindow() {
        yield return new WaitForSeconds(0.2f);
        if(!CanOpenWindowSelect) {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
            _canvas.sortingLayerName = "Map";
            TrickUIController.Instance.OpenWindowLevelSelect(_numberLevel);
            ScrollZoomCamera.Instance.CanScroll = false;
        }
    }
}
