/*
 * Drives a vertical slider for fine cue rotation in the tutorial, plus the hints that point at it.
 * Dragging moves _moveSlider by the pointer's change in world y, passes twice that change to
 * SlowRotateCue, and wraps three strip elements between cached bounds so the strip loops.
 * Releasing snaps the elements back. While the slider is not held, a light, seven arrows and a
 * hand are shown. EnableArrow(true) starts a looping chain of arrow coroutines and a tweened hand
 * sweep, and EnableArrow(false) stops and hides both.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlowAimTutorial : MonoBehaviour {
    /// <summary>
    /// Indices 0 to 2 are read, so the list needs at least three entries. Start takes the top edge
    /// from entry 0 and the bottom edge from entry 2.
    /// </summary>
    [SerializeField] List<GameObject> _elements = new List<GameObject>();

    [SerializeField] private GameObject _moveSlider;
    [SerializeField] private StrikePowerScriptTutorial _strikePowerScriptTutorial;
    [SerializeField] private GameObject _light;

    [SerializeField] private GameObject _arrow_1;
    /// <summary>
    /// Seconds each arrow's step waits before starting the next arrow's coroutine.
    /// </summary>
    [SerializeField] private float _arrow_1_Time;
    /// <summary>
    /// Read by each arrow's step: false shows that arrow at full alpha, true dims it, and the step
    /// flips it afterward. EnableArrow(true) resets all seven to false.
    /// </summary>
    public bool ActiveArrowOne { get; set; }

    [SerializeField] private GameObject _arrow_2;
    [SerializeField] private float _arrow_2_Time;
    public bool ActiveArrowTwo { get; set; }

    [SerializeField] private GameObject _arrow_3;
    [SerializeField] private float _arrow_3_Time;
    public bool ActiveArrowThree { get; set; }

    [SerializeField] private GameObject _arrow_4;
    [SerializeField] private float _arrow_4_Time;
    public bool ActiveArrowFour { get; set; }

    [SerializeField] private GameObject _arrow_5;
    [SerializeField] private float _arrow_5_Time;
    public bool ActiveArrowFive { get; set; }

    [SerializeField] private GameObject _arrow_6;
    [SerializeField] private float _arrow_6_Time;
    public bool ActiveArrowSix { get; set; }

    [SerializeField] private GameObject _arrow_7;
    [SerializeField] private float _arrow_7_Time;
    public bool ActiveArrowSeven { get; set; }

    [SerializeField] private GameObject _handAnim;

    /// <summary>
    /// Each holds the latest handle started for that step or for the hand; EnableArrow(false) stops
    /// through these.
    /// </summary>
    private Coroutine ArrowOneCoroutine;
    private Coroutine ArrowTwoCoroutine;
    private Coroutine ArrowThreeCoroutine;
    private Coroutine ArrowFourCoroutine;
    private Coroutine ArrowFiveCoroutine;
    private Coroutine ArrowSixCoroutine;
    private Coroutine ArrowSevenCoroutine;
    private Coroutine HandCoroutine;

    private float CurrentPositionY;

    /// <summary>
    /// Home y of the three elements, cached in Start and restored by StartPositionElement.
    /// </summary>
    private float OneElementPositionY;
    private float TwoElementPositionY;
    private float ThreeElementPositionY;

    /// <summary>
    /// Pointer world y at the previous drag frame; each drag step measures from it.
    /// </summary>
    private float PointerY;

    /// <summary>
    /// Wrap bounds: the bottom edge of the third element and the top edge of the first, taken from
    /// their world-space sprite bounds.
    /// </summary>
    private float Min;
    private float Max;

    // Use this for initialization
    void Start() {
        // For example, a third element at y 0 with sprite height 1 gives a Min of -0.5.
        OneElementPositionY = _elements[0].transform.position.y;
        TwoElementPositionY = _elements[1].transform.position.y;
        ThreeElementPositionY = _elements[2].transform.position.y;
        Min = ThreeElementPositionY - _elements[2].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
        Max = OneElementPositionY + _elements[0].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2;
    }


    private void OnEnable() {
        // Only stage 4 shows the hints on enable; other stages leave them as they are.
        switch(ConstanseTutorial.StageTutorial) {
            // The hand hidden here is activated again at once by EnableArrow(true).
            case 4: _light.SetActive(true); _handAnim.SetActive(false); EnableArrow(true); break;
        }     
    }

    public void StartPositionElement() {
        _elements[0].transform.position = new Vector3(_elements[0].transform.position.x, OneElementPositionY, _elements[0].transform.position.z);
        _elements[1].transform.position = new Vector3(_elements[1].transform.position.x, TwoElementPositionY, _elements[1].transform.position.z);
        _elements[2].transform.position = new Vector3(_elements[2].transform.position.x, ThreeElementPositionY, _elements[2].transform.position.z);
    }

    private void OnMouseDown() {
        // Sets the baseline for OnMouseDrag and hides the hints while the pointer is held.
        PointerY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        CurrentPositionY = PointerY;
        EnableArrow(false);
    }

    private void OnMouseDrag() {
        // While slow rotation is disallowed, nothing runs, not even the PointerY update. Movement
        // built up meanwhile is applied in one step once it is allowed again.
        if(WhiteBallControllerTutorial.Instance.CanSlowRotate) {
            float DeltaYpos = 0;
            float DeltaMaxAngleForElements = 0;
            DeltaYpos = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - PointerY;
            // Any movement since the previous frame counts, up or down, wherever the press was.
            if((DeltaYpos) != 0) {
                // Dragging up 0.3 world units moves the slider up 0.3 and calls
                // SlowRotateCue(0.6). Dragging down gives negative values.
                DeltaMaxAngleForElements = DeltaYpos * 2;
                _moveSlider.transform.position = new Vector3(_moveSlider.transform.position.x, _moveSlider.transform.position.y + (DeltaYpos), _moveSlider.transform.position.z);
                if(DeltaMaxAngleForElements != 0) {
                    WhiteBallControllerTutorial.Instance.SlowRotateCue(DeltaMaxAngleForElements);
                }

                // The baseline is reset after applying the change, so the next frame only adds new
                // movement.
                PointerY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            // Wrapping only runs on frames with movement. An element at or below Min jumps to the
            // first element's home y, and one at or above Max jumps to the third's.
            foreach(var element in _elements) {
                if(element.transform.position.y <= Min) {
                    element.transform.position = new Vector3(element.transform.position.x, OneElementPositionY, element.transform.position.z);
                }
                else if(element.transform.position.y >= Max) {
                    element.transform.position = new Vector3(element.transform.position.x, ThreeElementPositionY, element.transform.position.z);
                }
            }
        }
        }
    }

    private void OnMouseUp() {
        StartPositionElement();
        // Once the strike power script reports CanStrike, the hints stay hidden; otherwise the
        // light, arrows and hand come back.
        if (_strikePowerScriptTutorial.CanStrike) {
            return;
        }
        else {
            _light.SetActive(true);
            _handAnim.SetActive(false);
            EnableArrow(true);
        }
    }

    public void DectiveLight() {
        _light.SetActive(false);
        EnableArrow(false);
    }

    /// <summary>
    /// Showing resets every arrow flag and starts a chain at arrow one. Calling it with true again
    /// before a false starts a second chain, and only the newest handle for each step is kept.
    /// </summary>
    public void EnableArrow(bool show) {
        if(show) {
            _arrow_1.SetActive(true);
            _arrow_2.SetActive(true);
            _arrow_3.SetActive(true);
            _arrow_4.SetActive(true);
            _arrow_5.SetActive(true);
            _arrow_6.SetActive(true);
            _arrow_7.SetActive(true);

            ActiveArrowOne = false;
            ActiveArrowTwo = false;
            ActiveArrowThree = false;
            ActiveArrowFour = false;
            ActiveArrowFive = false;
            ActiveArrowSix = false;
            ActiveArrowSeven = false;

            ArrowOneCoroutine = StartCoroutine(ArrowOne());

            _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, -1.4f, _handAnim.transform.position.z);
            // The hand starts at zero scale at y 1.58 and grows to full size over two seconds.
            _handAnim.transform.localScale = new Vector3(0, 0, 0);

            _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, 1.58f, _handAnim.transform.position.z);
            _handAnim.SetActive(true);
            // The downward sweep only starts after the two-second grow; hiding the hints kills
            // the grow, so its coroutine never begins on a hidden hand.
            _handAnim.transform.DOScale(new Vector3(0.43f, 0.23f, 1), 2).OnComplete(() => {
                HandCoroutine = StartCoroutine(Hand());
            });
        }
        else {
            // Whichever arrow step is waiting is held in its own field, so stopping all seven ends
            // the chain wherever it is.
            if(ArrowOneCoroutine != null) {
                StopCoroutine(ArrowOneCoroutine);
            }
            if(ArrowTwoCoroutine != null) {
                StopCoroutine(ArrowTwoCoroutine);
            }
            if(ArrowThreeCoroutine != null) {
                StopCoroutine(ArrowThreeCoroutine);
            }
            if(ArrowFourCoroutine != null) {
                StopCoroutine(ArrowFourCoroutine);
            }
            if(ArrowFiveCoroutine != null) {
                StopCoroutine(ArrowFiveCoroutine);
            }
            if(ArrowSixCoroutine != null) {
                StopCoroutine(ArrowSixCoroutine);
            }
            if(ArrowSevenCoroutine != null) {
                StopCoroutine(ArrowSevenCoroutine);
            }
            if(HandCoroutine != null) {
                StopCoroutine(HandCoroutine);
            }
            // The hand's grow and reset tweens would start its coroutine again when they end.
            _handAnim.transform.DOKill();
            _arrow_1.SetActive(false);
            _arrow_2.SetActive(false);
            _arrow_3.SetActive(false);
            _arrow_4.SetActive(false);
            _arrow_5.SetActive(false);
            _arrow_6.SetActive(false);
            _arrow_7.SetActive(false);
            _handAnim.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the hand down 0.13 per wait, which lasts at least a frame. From 1.58 it takes 30 steps
    /// to reach -2.32, the first value at or below -2.3. It then shrinks in 0.2 s, returns to 1.58,
    /// grows in 0.7 s and starts a new run.
    /// </summary>
    private IEnumerator Hand() {
        while(true) {
            yield return new WaitForSeconds(0.001f);
            _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, _handAnim.transform.position.y - 0.13f, _handAnim.transform.position.z);
            if(_handAnim.transform.position.y <= -2.3f) {
                // HandCoroutine holds this run's handle, so this run does not resume; the rest of
                // this step still starts the shrink tween.
                if(HandCoroutine != null) {
                    StopCoroutine(HandCoroutine);
                }
                _handAnim.transform.DOScale(new Vector3(0, 0, 1), 0.2f).OnComplete(() => {
                    _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, 1.58f, _handAnim.transform.position.z);
                    _handAnim.transform.DOScale(new Vector3(0.43f, 0.23f, 1), 0.7f).OnComplete(() => {
                        HandCoroutine = StartCoroutine(Hand());
                    });
                });

            }
        }
    }


    /// <summary>
    /// Last step of the chain. It starts ArrowOne again, so the chain loops until
    /// EnableArrow(false) stops it.
    /// </summary>
    private IEnumerator ArrowSeven() {
        if(ActiveArrowSeven) {

            _arrow_7.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
            yield return new WaitForSeconds(_arrow_7_Time);
            ArrowOneCoroutine = StartCoroutine(ArrowOne());
            ActiveArrowSeven = false;
        }
        else {

            _arrow_7.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_7_Time);
            ArrowOneCoroutine = StartCoroutine(ArrowOne());
            ActiveArrowSeven = true;
        }
    }

    private IEnumerator ArrowSix() {
        if(ActiveArrowSix) {

            _arrow_6.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 50);
            yield return new WaitForSeconds(_arrow_6_Time);
            ArrowSevenCoroutine = StartCoroutine(ArrowSeven());
            ActiveArrowSix = false;
        }
        else {
            _arrow_6.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_6_Time);
            ArrowSevenCoroutine = StartCoroutine(ArrowSeven());
            ActiveArrowSix = true;
        }
    }
    private IEnumerator ArrowFive() {
        if(ActiveArrowFive) {
            _arrow_5.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 68);
            yield return new WaitForSeconds(_arrow_5_Time);
            ArrowSixCoroutine = StartCoroutine(ArrowSix());
            ActiveArrowFive = false;
        }
        else {
            _arrow_5.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_5_Time);
            ArrowSixCoroutine = StartCoroutine(ArrowSix());
            ActiveArrowFive = true;
        }
    }
    private IEnumerator ArrowFour() {
        if(ActiveArrowFour) {
            _arrow_4.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 103);
            yield return new WaitForSeconds(_arrow_4_Time);
            ArrowFiveCoroutine = StartCoroutine(ArrowFive());
            ActiveArrowFour = false;
        }
        else {
            _arrow_4.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_4_Time);
            ArrowFiveCoroutine = StartCoroutine(ArrowFive());
            ActiveArrowFour = true;
        }
    }
    private IEnumerator ArrowThree() {
        if(ActiveArrowThree) {
            _arrow_3.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 138);
            yield return new WaitForSeconds(_arrow_3_Time);
            ArrowFourCoroutine = StartCoroutine(ArrowFour());
            ActiveArrowThree = false;
        }
        else {
            _arrow_3.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_3_Time);
            ArrowFourCoroutine = StartCoroutine(ArrowFour());
            ActiveArrowThree = true;
        }
    }
    private IEnumerator ArrowTwo() {
        if(ActiveArrowTwo) {
            _arrow_2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 161);
            yield return new WaitForSeconds(_arrow_2_Time);
            ArrowThreeCoroutine = StartCoroutine(ArrowThree());
            ActiveArrowTwo = false;
        }
        else {
            _arrow_2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_2_Time);
            ArrowThreeCoroutine = StartCoroutine(ArrowThree());
            ActiveArrowTwo = true;
        }
    }
    /// <summary>
    /// Each step sets its arrow's alpha from its flag, waits its own time, starts the next arrow,
    /// then flips its flag, so arrows alternate between full and dimmed on successive laps. With
    /// every time at 0.1 s, the first lap lights all seven to 255 over 0.7 s. The next lap dims
    /// them to alphas 140, 161, 138, 103, 68, 50 and 30.
    /// </summary>
    private IEnumerator ArrowOne() {
        if(ActiveArrowOne) {
            _arrow_1.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 140);
            yield return new WaitForSeconds(_arrow_1_Time);
            // The flag flips after the next step starts; each step reads only its own flag.
            ArrowTwoCoroutine = StartCoroutine(ArrowTwo());
            ActiveArrowOne = false;
        }
        else {
            _arrow_1.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_1_Time);
            ArrowTwoCoroutine = StartCoroutine(ArrowTwo());
            ActiveArrowOne = true;
        }
    }
}
