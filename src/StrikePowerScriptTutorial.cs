/*
 * Runs the drag-to-pull strike control for tutorial stages 1 to 4, which it reads from
 * ConstanseTutorial.StageTutorial; the four stage branches in OnEnable, OnMouseDown, OnMouseUp and
 * Update hold the same code, and for any other stage their switch bodies do nothing.
 * ShowLightStrikePower(true) pulses a highlight and, through EnableArrow, starts a looping arrow
 * sweep and a sliding hand hint. While CanStrike is true, a press snapshots the pointer and cue
 * positions. Each Update then maps vertical drag onto Cue between its rest position and
 * EndPosition, moves CueInBoard toward PositionDetection by half the pull and shades the
 * indicator. The release calls WhiteBallControllerTutorial.Instance.Strike and puts the cue, board
 * cue and indicator back, while the seven arrow coroutines pass control around a ring whose
 * handles EnableArrow(false) uses to stop it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OnMouseDown and OnMouseUp are Unity messages sent only for presses on this object's collider, so
/// the object needs a collider for a strike to begin.
/// </summary>
public class StrikePowerScriptTutorial : MonoBehaviour
{
    /// <summary>
    /// Highlight shown only through ShowLightStrikePower, which pulses its scale once each time it
    /// appears.
    /// </summary>
    [SerializeField]
    private GameObject _lightStrikePower;
    /// <summary>
    /// Gates press, drag and release in every stage branch; this class only ever sets it false, on
    /// enable and after each strike, so striking stays locked until it is set true again.
    /// </summary>
    public bool CanStrike;

    /// <summary>
    /// Sprite whose grey level follows the pull distance; its alpha is set separately on show,
    /// press and release.
    /// </summary>
    [SerializeField]
    private GameObject ColorIndicatorImage;

    /// <summary>
    /// Only its y is read, as the lowest point the Cue may be pulled to.
    /// </summary>
    [SerializeField]
    private GameObject EndPosition;

    [SerializeField]
    private GameObject Cue;

    /// <summary>
    /// Moved by the drag from its snapshot toward PositionDetection, then snapped back to that
    /// snapshot on release.
    /// </summary>
    [SerializeField]
    private GameObject CueInBoard;

    /// <summary>
    /// Only its position is read, captured on each press as the point CueInBoard moves toward.
    /// </summary>
    [SerializeField]
    private GameObject PositionDetection;

    [SerializeField]
    private GameObject _arrow_1;
    /// <summary>
    /// Seconds each arrow holds its state before starting the next arrow's coroutine; the other
    /// arrow times work the same way.
    /// </summary>
    [SerializeField]
    private float _arrow_1_Time;

    [SerializeField]
    private GameObject _arrow_2;
    [SerializeField]
    private float _arrow_2_Time;

    [SerializeField]
    private GameObject _arrow_3;
    [SerializeField]
    private float _arrow_3_Time;

    [SerializeField]
    private GameObject _arrow_4;
    [SerializeField]
    private float _arrow_4_Time;

    [SerializeField]
    private GameObject _arrow_5;
    [SerializeField]
    private float _arrow_5_Time;

    [SerializeField]
    private GameObject _arrow_6;
    [SerializeField]
    private float _arrow_6_Time;

    [SerializeField]
    private GameObject _arrow_7;
    [SerializeField]
    private float _arrow_7_Time;

    /// <summary>
    /// Hint that grows, slides down, shrinks and repeats until it is hidden or its tweens are
    /// killed.
    /// </summary>
    [SerializeField]
    private GameObject _handAnim;

    /// <summary>
    /// The latest handle of each link in the arrow ring, kept so EnableArrow(false) can stop
    /// whichever link is running at that moment.
    /// </summary>
    private Coroutine ArrowOneCoroutine;
    private Coroutine ArrowTwoCoroutine;
    private Coroutine ArrowThreeCoroutine;
    private Coroutine ArrowFourCoroutine;
    private Coroutine ArrowFiveCoroutine;
    private Coroutine ArrowSixCoroutine;
    private Coroutine ArrowSevenCoroutine;
    /// <summary>
    /// Handle of the current hand slide loop, reassigned on each restart so both the press and
    /// EnableArrow(false) stop the live one.
    /// </summary>
    private Coroutine HandCoroutine;
    /// <summary>
    /// Rest position of Cue, taken once in Start; it is the upper drag bound, the Update reset
    /// target and the glide-back target after a strike.
    /// </summary>
    private Vector3 InitialPosition;
    /// <summary>
    /// World y of the pointer at the press; the drag is the pointer's offset from this value.
    /// </summary>
    private float InitialPositionY;
    /// <summary>
    /// Transparent white, the target of the fade on release.
    /// </summary>
    private Color InitialColor;
    private Vector3 InitialCuePosition;
    private Vector3 InitialCuePositionDetector;

    /// <summary>
    /// Set true on the press and false on the release, both only while CanStrike holds; Update
    /// moves the cue only while it is true.
    /// </summary>
    public bool mouseDown;
    public bool PlayerSelectPocket { get; set; }
    /// <summary>
    /// Position of CueInBoard recorded on each accepted press, before the drag moves it.
    /// </summary>
    public Vector3 StartPositionCueBeforeStrikePlayer { get; set; }
    /// <summary>
    /// Phase of each arrow in the sweep: false means its next turn lights it fully, true means its
    /// next turn dims it; EnableArrow(true) clears all seven so a new sweep starts by lighting
    /// them.
    /// </summary>
    public bool ActiveArrowOne { get; set; }
    public bool ActiveArrowTwo { get; set; }
    public bool ActiveArrowThree { get; set; }
    public bool ActiveArrowFour { get; set; }
    public bool ActiveArrowFive { get; set; }
    public bool ActiveArrowSix { get; set; }
    public bool ActiveArrowSeven { get; set; }

    /// <summary>
    /// Runs on every enable, before Start on the first one, so the arrows, hand and highlight
    /// always start hidden.
    /// </summary>
    private void OnEnable()
    {
        EnableArrow(false);
        _handAnim.SetActive(false);
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                ShowLightStrikePower(false);
                CanStrike = false;
                break;
            case 2:
                ShowLightStrikePower(false);
                CanStrike = false;
                break;
            case 3:
                ShowLightStrikePower(false);
                CanStrike = false;
                break;
            case 4:
                ShowLightStrikePower(false);
                CanStrike = false;
                break;

        }
    }

    /// <summary>
    /// Turning on resets the pulse and hint animations each time; turning off hides only the
    /// highlight, so the arrows and hand keep running until EnableArrow(false) is called.
    /// </summary>
    public void ShowLightStrikePower(bool show)
    {
        if (show)
        {
            // Alpha 116 of 255 leaves the indicator partly visible until a press makes it opaque.
            ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,116);
            _lightStrikePower.transform.localScale = new Vector3(.32f, .6f, 1);
            // A single pulse: the highlight grows from (.32, .6) to (.37, .62) over half a second
            // and shrinks back over the next half second, without looping.
            _lightStrikePower.transform.DOScale(new Vector3(.37f, .62f, 1), .5f).OnComplete(
                () =>
                {
                    _lightStrikePower.transform.DOScale(new Vector3(.32f, .6f, 1), .5f);
                });
            _lightStrikePower.SetActive(true);
            // Each call starts a fresh arrow ring from the first arrow and a fresh hand grow-in.
            EnableArrow(true);
        }
        else
        {
            _lightStrikePower.SetActive(false);
        }
    }
    private void Start()
    {
        PlayerSelectPocket = false;
        InitialPosition = Cue.transform.position;
        // The next line replaces the whole color, so the indicator starts as transparent white
        // whatever grey this sets.
        SetIndicatorColor();
        ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
        InitialColor = new Color32(255, 255, 255, 0);
    }

    /// <summary>
    /// Same snapshot in every stage; the snapshots are taken only while CanStrike is true, so a
    /// press while locked leaves the previous values in place.
    /// </summary>
    private void OnMouseDown()
    {
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                if (CanStrike)
                {
                    mouseDown = true;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    // The press snapshots the pointer's height and the board cue and detector
                    // positions. Update measures every drag from these values, and OnMouseUp
                    // restores the board cue to them.
                    StartPositionCueBeforeStrikePlayer = CueInBoard.transform.position;
                    InitialPositionY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                    InitialCuePosition = CueInBoard.transform.position;
                    InitialCuePositionDetector = PositionDetection.transform.position;

                    // Once the player presses, the hand hint loop stops and the hand is hidden.
                    if (HandCoroutine != null)
                        StopCoroutine(HandCoroutine);
                    _handAnim.SetActive(false);
                }
                break;
            // Stages 2 to 4 repeat the stage 1 press handling line for line.
            case 2:
                if (CanStrike)
                {
                    mouseDown = true;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    StartPositionCueBeforeStrikePlayer = CueInBoard.transform.position;
                    InitialPositionY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                    InitialCuePosition = CueInBoard.transform.position;
                    InitialCuePositionDetector = PositionDetection.transform.position;

                    if (HandCoroutine != null)
                        StopCoroutine(HandCoroutine);
                    _handAnim.SetActive(false);
                }
                break;
            case 3:
                if (CanStrike)
                {
                    mouseDown = true;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    StartPositionCueBeforeStrikePlayer = CueInBoard.transform.position;
                    InitialPositionY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                    InitialCuePosition = CueInBoard.transform.position;
                    InitialCuePositionDetector = PositionDetection.transform.position;

                    if (HandCoroutine != null)
                        StopCoroutine(HandCoroutine);
                    _handAnim.SetActive(false);
                }
                break;
            case 4:
                if (CanStrike)
                {
                    mouseDown = true;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    StartPositionCueBeforeStrikePlayer = CueInBoard.transform.position;
                    InitialPositionY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                    InitialCuePosition = CueInBoard.transform.position;
                    InitialCuePositionDetector = PositionDetection.transform.position;

                    if (HandCoroutine != null)
                        StopCoroutine(HandCoroutine);
                    _handAnim.SetActive(false);
                }
                break;
        }        
    }

    /// <summary>
    /// A release while CanStrike is false does nothing, and mouseDown stays as it was.
    /// </summary>
    private void OnMouseUp()
    {
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                if (CanStrike)
                {
                    mouseDown = false;
                    // Strike is called before the cues are reset, so at the moment of the call
                    // CueInBoard is still at its pulled position.
                    WhiteBallControllerTutorial.Instance.Strike();
                    CanStrike = false;
                    // The drag cue glides back over 1.2 seconds, while the board cue snaps back at
                    // once.
                    Cue.transform.DOMove(InitialPosition, 1.2f);
                    CueInBoard.transform.position = InitialCuePosition;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().DOColor(InitialColor, 1.2f);
                    // Transparent white matches InitialColor, so the indicator is already at the
                    // fade target when this line runs.
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    ShowLightStrikePower(false);
                }
                break;
            // Stages 2 to 4 repeat the stage 1 release handling line for line.
            case 2:
                if (CanStrike)
                {
                    mouseDown = false;
                    WhiteBallControllerTutorial.Instance.Strike();
                    CanStrike = false;
                    Cue.transform.DOMove(InitialPosition, 1.2f);
                    CueInBoard.transform.position = InitialCuePosition;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().DOColor(InitialColor, 1.2f);
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    ShowLightStrikePower(false);
                }
                break;
            case 3:
                if (CanStrike)
                {
                    mouseDown = false;
                    WhiteBallControllerTutorial.Instance.Strike();
                    CanStrike = false;
                    Cue.transform.DOMove(InitialPosition, 1.2f);
                    CueInBoard.transform.position = InitialCuePosition;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().DOColor(InitialColor, 1.2f);
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    ShowLightStrikePower(false);
                }
                break;
            case 4:
                if (CanStrike)
                {
                    mouseDown = false;
                    WhiteBallControllerTutorial.Instance.Strike();
                    CanStrike = false;
                    Cue.transform.DOMove(InitialPosition, 1.2f);
                    CueInBoard.transform.position = InitialCuePosition;
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().DOColor(InitialColor, 1.2f);
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    ShowLightStrikePower(false);
                }
                break;
        }           
    }

    /// <summary>
    /// Only the drag is handled here; nothing moves unless a press was accepted while CanStrike
    /// held.
    /// </summary>
    private void Update()
    {
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                if (CanStrike)
                {
                    if (mouseDown)
                    {
                        Vector3 position = Cue.transform.position;
                        // Vertical drag is measured from where the pointer was pressed, so the
                        // cue keeps its starting offset instead of jumping to the pointer.
                        // Example: cue rest y 0, press at world y -1, pointer now at -2.5 gives y =
                        // -1.5.
                        float y = InitialPosition.y + (Camera.main.ScreenToWorldPoint(Input.mousePosition).y - InitialPositionY);
                        // Both bounds are strict, so a y exactly equal to the rest height or to
                        // EndPosition's y matches no branch and leaves the cue where it was for
                        // this frame.
                        if (y < InitialPosition.y && y > EndPosition.transform.position.y)
                        {
                            // The cue is drawn 0.2 above the computed y. With rest 0 and
                            // EndPosition at -3, a computed -1.5 places it at -1.3, and a computed
                            // y less than 0.2 below rest places it slightly above rest.
                            position.y = y + .2f;
                            Cue.transform.position = position;
                        }

                        else
                        {
                            if (y > InitialPosition.y)
                            {
                                // The full rest position also restores x and z, not just the
                                // height.
                                Cue.transform.position = InitialPosition;
                            }
                            else if (y < EndPosition.transform.position.y)
                            {
                                // Pinning changes only y, so x and z keep their current values.
                                Vector3 pinnedPosition = Cue.transform.position;
                                pinnedPosition.y = EndPosition.transform.position.y;
                                Cue.transform.position = pinnedPosition;
                            }
                        }
                        // The board cue is placed fresh from its snapshot each frame, at half the
                        // drag cue's drop. A cue at -1.3 below a rest of 0 moves it 0.65 toward
                        // the detector, and MoveTowards stops at the detector if that is nearer. A
                        // cue above rest gives a negative distance, which MoveTowards turns into
                        // movement away from the detector.
                        CueInBoard.transform.position = Vector3.MoveTowards(InitialCuePosition, InitialCuePositionDetector, (InitialPosition.y - Cue.transform.position.y) / 2);
                        SetIndicatorColor();
                    }
                }
                break;
            // Stages 2 to 4 repeat the stage 1 drag logic line for line.
            case 2:
                if (CanStrike)
                {
                    if (mouseDown)
                    {
                        Vector3 position = Cue.transform.position;
                        float y = InitialPosition.y + (Camera.main.ScreenToWorldPoint(Input.mousePosition).y - InitialPositionY);
                        if (y < InitialPosition.y && y > EndPosition.transform.position.y)
                        {
                            position.y = y + .2f;
                            Cue.transform.position = position;
                        }

                        else
                        {
                            if (y > InitialPosition.y)
                            {
                                Cue.transform.position = InitialPosition;
                            }
                            else if (y < EndPosition.transform.position.y)
                            {
                                Vector3 pinnedPosition = Cue.transform.position;
                                pinnedPosition.y = EndPosition.transform.position.y;
                                Cue.transform.position = pinnedPosition;
                            }
                        }
                        CueInBoard.transform.position = Vector3.MoveTowards(InitialCuePosition, InitialCuePositionDetector, (InitialPosition.y - Cue.transform.position.y) / 2);
                        SetIndicatorColor();
                    }
                }
                break;
            case 3:
                if (CanStrike)
                {
                    if (mouseDown)
                    {
                        Vector3 position = Cue.transform.position;
                        float y = InitialPosition.y + (Camera.main.ScreenToWorldPoint(Input.mousePosition).y - InitialPositionY);
                        if (y < InitialPosition.y && y > EndPosition.transform.position.y)
                        {
                            position.y = y + .2f;
                            Cue.transform.position = position;
                        }

                        else
                        {
                            if (y > InitialPosition.y)
                            {
                                Cue.transform.position = InitialPosition;
                            }
                            else if (y < EndPosition.transform.position.y)
                            {
                                Vector3 pinnedPosition = Cue.transform.position;
                                pinnedPosition.y = EndPosition.transform.position.y;
                                Cue.transform.position = pinnedPosition;
                            }
                        }
                        CueInBoard.transform.position = Vector3.MoveTowards(InitialCuePosition, InitialCuePositionDetector, (InitialPosition.y - Cue.transform.position.y) / 2);
                        SetIndicatorColor();
                    }
                }
                break;
            case 4:
                if (CanStrike)
                {
                    if (mouseDown)
                    {
                        Vector3 position = Cue.transform.position;
                        float y = InitialPosition.y + (Camera.main.ScreenToWorldPoint(Input.mousePosition).y - InitialPositionY);
                        if (y < InitialPosition.y && y > EndPosition.transform.position.y)
                        {
                            position.y = y + .2f;
                            Cue.transform.position = position;
                        }

                        else
                        {
                            if (y > InitialPosition.y)
                            {
                                Cue.transform.position = InitialPosition;
                            }
                            else if (y < EndPosition.transform.position.y)
                            {
                                Vector3 pinnedPosition = Cue.transform.position;
                                pinnedPosition.y = EndPosition.transform.position.y;
                                Cue.transform.position = pinnedPosition;
                            }
                        }
                        CueInBoard.transform.position = Vector3.MoveTowards(InitialCuePosition, InitialCuePositionDetector, (InitialPosition.y - Cue.transform.position.y) / 2);
                        SetIndicatorColor();
                    }
                }
                break;
        }           
    }

    /// <summary>
    /// Grey rises with the pull distance: at rest it is 150/255, about 0.59, and a pull of 1 gives
    /// 195/255, about 0.76. A pull past about 2.33 pushes the value over 1, and no clamp is applied
    /// here. Alpha is kept as it is.
    /// </summary>
    private void SetIndicatorColor()
    {
        float brightness = (Mathf.Abs(Cue.transform.position.y - InitialPosition.y) * 45 + 150) / 255;
        Color spriteRendererColor = ColorIndicatorImage.GetComponent<SpriteRenderer>().color;
        spriteRendererColor.r = brightness;
        spriteRendererColor.g = brightness;
        spriteRendererColor.b = brightness;
        ColorIndicatorImage.GetComponent<SpriteRenderer>().color = spriteRendererColor;
    }

    /// <summary>
    /// Showing resets every arrow's phase and starts one ring at the first arrow. Hiding stops each
    /// ring link that has a handle and the hand loop, then kills the hand's tweens before it hides
    /// everything.
    /// </summary>
    public void EnableArrow(bool show)
    {
        if (show)
        {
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
            // Only the first link is started here, and each link starts the next one, so the whole
            // sweep runs from this single call.
            ArrowOneCoroutine = StartCoroutine(ArrowOne());

            // The hand starts invisible at the top of its slide, at the same y of 1.58 that Hand
            // returns it to.
            _handAnim.transform.localScale = new Vector3(0, 0, 0);
            _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, 1.58f, _handAnim.transform.position.z);
            _handAnim.SetActive(true);
            // The slide loop begins only when this two-second grow-in ends.
            _handAnim.transform.DOScale(new Vector3(0.34f, 0.51f, 1), 2f).OnComplete(
                () =>
                {
                    HandCoroutine = StartCoroutine(Hand());
                });
        }
        else 
        {
            if (ArrowOneCoroutine != null)
                StopCoroutine(ArrowOneCoroutine);
            if (ArrowTwoCoroutine != null)
                StopCoroutine(ArrowTwoCoroutine);
            if (ArrowThreeCoroutine != null)
                StopCoroutine(ArrowThreeCoroutine);
            if (ArrowFourCoroutine != null)
                StopCoroutine(ArrowFourCoroutine);
            if (ArrowFiveCoroutine != null)
                StopCoroutine(ArrowFiveCoroutine);
            if (ArrowSixCoroutine != null)
                StopCoroutine(ArrowSixCoroutine);
            if (ArrowSevenCoroutine != null)
                StopCoroutine(ArrowSevenCoroutine);
            if (HandCoroutine != null)
                StopCoroutine(HandCoroutine);
            // The hand's grow and reset tweens would start its loop again when they end.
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
    /// Each step drops the hand by 0.13. From 1.58 it takes 30 steps to reach -2.3 or below,
    /// because 1.58 - 0.13 × 30 = -2.32. At that point it shrinks, jumps back to the top, regrows
    /// and starts again.
    /// </summary>
    private IEnumerator Hand()
    {
        while (true)
        {
            // A wait this short ends after a single frame in practice, so the slide speed depends
            // on the frame rate rather than on time.
            yield return new WaitForSeconds(.001f);
            _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, _handAnim.transform.position.y - .13f, _handAnim.transform.position.z);
            if (_handAnim.transform.position.y <= -2.3f)
            {
                // The loop stops itself at its next yield, so only the tween chain below can start
                // the next slide.
                if (HandCoroutine != null)
                    StopCoroutine(HandCoroutine);
                // A near-instant shrink hides the jump back to the top, and the .7-second regrow
                // then stores the new loop's handle in HandCoroutine.
                _handAnim.transform.DOScale(new Vector3(0, 0, 1), .001f).OnComplete(
                    () =>
                    {
                        _handAnim.transform.position = new Vector3(_handAnim.transform.position.x, 1.58f, _handAnim.transform.position.z);
                        _handAnim.transform.DOScale(new Vector3(0.34f, 0.51f, 1), .7f).OnComplete(
                           () =>
                           {
                               HandCoroutine = StartCoroutine(Hand());
                           });
                    });
            }
        }
    }
    /// <summary>
    /// Last link of the ring: it dims to alpha 30 or lights fully, then hands on to ArrowOne, so
    /// the sweep repeats without end.
    /// </summary>
    private IEnumerator ArrowSeven()
    {
        if (ActiveArrowSeven)
        {

            _arrow_7.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 30);
            yield return new WaitForSeconds(_arrow_7_Time);
            ArrowOneCoroutine = StartCoroutine(ArrowOne());
            ActiveArrowSeven = false;
        }
        else
        {
            _arrow_7.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_7_Time);
            ArrowOneCoroutine = StartCoroutine(ArrowOne());
            ActiveArrowSeven = true;
        }
    }
    /// <summary>
    /// Dims to alpha 50 or lights fully, then hands on to ArrowSeven.
    /// </summary>
    private IEnumerator ArrowSix()
    {
        if (ActiveArrowSix)
        {

            _arrow_6.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 50);
            yield return new WaitForSeconds(_arrow_6_Time);
            ArrowSevenCoroutine = StartCoroutine(ArrowSeven());
            ActiveArrowSix = false;
        }
        else
        {
            _arrow_6.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_6_Time);
            ArrowSevenCoroutine = StartCoroutine(ArrowSeven());
            ActiveArrowSix = true;
        }
    }
    /// <summary>
    /// Dims to alpha 88 or lights fully, then hands on to ArrowSix.
    /// </summary>
    private IEnumerator ArrowFive()
    {
        if (ActiveArrowFive)
        {
            _arrow_5.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 88);
            yield return new WaitForSeconds(_arrow_5_Time);
            ArrowSixCoroutine = StartCoroutine(ArrowSix());
            ActiveArrowFive = false;
        }
        else
        {
            _arrow_5.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_5_Time);
            ArrowSixCoroutine = StartCoroutine(ArrowSix());
            ActiveArrowFive = true;
        }
    }
    /// <summary>
    /// Dims to alpha 123 or lights fully, then hands on to ArrowFive.
    /// </summary>
    private IEnumerator ArrowFour()
    {
        if (ActiveArrowFour)
        {
            _arrow_4.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 123);
            yield return new WaitForSeconds(_arrow_4_Time);
            ArrowFiveCoroutine = StartCoroutine(ArrowFive());
            ActiveArrowFour = false;
        }
        else
        {
            _arrow_4.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_4_Time);
            ArrowFiveCoroutine = StartCoroutine(ArrowFive());
            ActiveArrowFour = true;
        }
    }
    /// <summary>
    /// Dims to alpha 158 or lights fully, then hands on to ArrowFour.
    /// </summary>
    private IEnumerator ArrowThree()
    {
        if (ActiveArrowThree)
        {
            _arrow_3.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 158);
            yield return new WaitForSeconds(_arrow_3_Time);
            ArrowFourCoroutine = StartCoroutine(ArrowFour());
            ActiveArrowThree = false;
        }
        else
        {
            _arrow_3.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_3_Time);
            ArrowFourCoroutine = StartCoroutine(ArrowFour());
            ActiveArrowThree = true;
        }
    }
    /// <summary>
    /// Dims to alpha 181 or lights fully, then hands on to ArrowThree.
    /// </summary>
    private IEnumerator ArrowTwo()
    {
        if (ActiveArrowTwo)
        {
            _arrow_2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 181);
            yield return new WaitForSeconds(_arrow_2_Time);
            ArrowThreeCoroutine = StartCoroutine(ArrowThree());
            ActiveArrowTwo = false;
        }
        else
        {
            _arrow_2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_2_Time);
            ArrowThreeCoroutine = StartCoroutine(ArrowThree());
            ActiveArrowTwo = true;
        }
    }
    /// <summary>
    /// Toggles arrow 1 on each turn. After EnableArrow(true), the first pass lights all seven
    /// arrows fully one after another, the second pass dims each to its own alpha (160 here), and
    /// the third lights them again.
    /// </summary>
    private IEnumerator ArrowOne()
    {
        if (ActiveArrowOne)
        {
            _arrow_1.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 160);
            yield return new WaitForSeconds(_arrow_1_Time);
            // The next link starts before the flag flips, and both happen only after the wait. If
            // the ring is stopped during the wait, this arrow keeps its phase and no next link
            // starts.
            ArrowTwoCoroutine = StartCoroutine(ArrowTwo());
            ActiveArrowOne = false;
        }
        else
        {
            _arrow_1.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(_arrow_1_Time);
            ArrowTwoCoroutine = StartCoroutine(ArrowTwo());
            ActiveArrowOne = true;
        }
    }
}
