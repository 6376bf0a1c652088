/*
 * Turns a vertical drag into fine cue aiming in Trick mode. A press records the pointer's world Y
 * through the 2D or 3D camera chosen by Constance.TrickShotGameMode; each drag frame then moves
 * the slider by the Y change since the previous frame and rotates the cue by that change times
 * SpeedSlowAimRotateCueInBoard. A tick sound plays per 0.1 world units of travel, and the three
 * elements wrap between Min and Max so the wheel looks endless. Release puts the elements back at
 * their start heights. Press and drag do nothing while a window is open, a strike is not allowed
 * or the spin controller is in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SlowAim : MonoBehaviour
{
    [SerializeField]
    private Camera _camera2D;
    [SerializeField]
    private Camera _camera3D;
    [SerializeField]
    private GameObject _moveSlider;
    [SerializeField]
    private StrikePower_3D _strikePower_3D;

    /// <summary>
    /// Start reads indices 0 to 2, so the list needs at least three entries; element 0 sets the
    /// upper limit and element 2 the lower.
    /// </summary>
    [SerializeField]
    private List<GameObject> _elements = new List<GameObject>();

    /// <summary>
    /// Start heights, captured once in Start and reused by both the release reset and the
    /// wrap-around.
    /// </summary>
    private float OneElementPositionY;

    private float TwoElementPositionY;

    private float ThreeElementPositionY;

    private float PointerY;

    private float Min;

    private float Max;

    private float StartMousePosition;

    /// <summary>
    /// True from press to release, and cleared whenever the component is enabled.
    /// </summary>
    public bool Move
    {
        get;
        set;
    }

    private void OnEnable()
    {
        Move = false;
    }

    void Start()
    {
        OneElementPositionY = _elements[0].transform.position.y;
        TwoElementPositionY = _elements[1].transform.position.y;
        ThreeElementPositionY = _elements[2].transform.position.y;

        // Min is element 2's lower sprite edge and Max element 0's upper edge: with element 0 at y
        // = 1, element 2 at y = -1 and sprites 0.8 high, Min is -1.4 and Max 1.4.
        Min = ThreeElementPositionY - (_elements[2].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        Max = OneElementPositionY + (_elements[0].transform.GetComponent<SpriteRenderer>().bounds.size.y / 2);
    }

    public void StartPositionElement()
    {
        _elements[0].transform.position = new Vector3(_elements[0].transform.position.x, OneElementPositionY, _elements[0].transform.position.z);
        _elements[1].transform.position = new Vector3(_elements[1].transform.position.x, TwoElementPositionY, _elements[1].transform.position.z);
        _elements[2].transform.position = new Vector3(_elements[2].transform.position.x, ThreeElementPositionY, _elements[2].transform.position.z);
    }

    private void OnMouseDown()
    {
        // Input here is ignored while the spin widget is open or a strike is not allowed, as on
        // drag and release.
        if (Constance.GetGameMode == "Trick" && _strikePower_3D.CanStrike && !Constance.SomeWindowWasOpen && !WhiteBallController.Instance.CheckSpinController())
        {
            Constance.SlowAimTouch = true;
            Move = true;
            // CanSlowAim stays cleared until the first OnMouseDrag frame sets it.
            WhiteBallController.Instance.CanSlowAim = false;

            if (Constance.TrickShotGameMode == "3D")
            {
                PointerY = _camera3D.ScreenToWorldPoint(Input.mousePosition).y;
                // PointerY tracks the drag per frame, while StartMousePosition is the anchor for
                // the tick sound.
                StartMousePosition = _camera3D.ScreenToWorldPoint(Input.mousePosition).y;
            }

            if (Constance.TrickShotGameMode == "2D")
            {
                PointerY = _camera2D.ScreenToWorldPoint(Input.mousePosition).y;
                StartMousePosition = _camera2D.ScreenToWorldPoint(Input.mousePosition).y;
            }
        }
    }

    private void OnMouseDrag()
    {
        if(Constance.GetGameMode == "Trick" && _strikePower_3D.CanStrike && !Constance.SomeWindowWasOpen && !WhiteBallController.Instance.CheckSpinController())
        {
            WhiteBallController.Instance.CanSlowAim = true;

            if (WhiteBallController.Instance.CanSlowAim)
            {
                // If TrickShotGameMode is neither "3D" nor "2D", the difference and the tick
                // distance stay 0, so nothing moves, rotates or ticks.
                var difference = 0f;
                var rotateAngle = 0f;
                if (Constance.TrickShotGameMode == "3D")
                {
                    difference = _camera3D.ScreenToWorldPoint(Input.mousePosition).y - PointerY;
                }
                if (Constance.TrickShotGameMode == "2D")
                {
                    difference = _camera2D.ScreenToWorldPoint(Input.mousePosition).y - PointerY;
                }

                var DifferenceSlowAIm = 0f;

                if (Constance.TrickShotGameMode == "3D")
                {
                    // The distance from the anchor, on either side of zero.
                    DifferenceSlowAIm = Math.Abs(StartMousePosition - _camera3D.ScreenToWorldPoint(Input.mousePosition).y);
                }
                if (Constance.TrickShotGameMode == "2D")
                {
                    DifferenceSlowAIm = Math.Abs(StartMousePosition - _camera2D.ScreenToWorldPoint(Input.mousePosition).y);
                }

                

                // With the anchor at 0.00, a pointer at 0.07 plays nothing; at 0.12 the tick plays
                // and the anchor moves to 0.12, so the next tick needs another 0.1 from there.
                if (Math.Abs(DifferenceSlowAIm) >= 0.1f)
                {
                    if (Constance.TrickShotGameMode == "3D")
                    {
                        StartMousePosition = _camera3D.ScreenToWorldPoint(Input.mousePosition).y;
                    }
                    if (Constance.TrickShotGameMode == "2D")
                    {
                        StartMousePosition = _camera2D.ScreenToWorldPoint(Input.mousePosition).y;
                    }

                    SoundManager.Instance.PlaySound(SoundManager.Instance.SlowAim, 1f);
                }


                // Dragging up 0.05 world units rotates by 0.05 × SpeedSlowAimRotateCueInBoard and
                // raises the slider by 0.05; an unchanged pointer gives 0 and skips SlowRotateCue.
                rotateAngle = difference * Constance.SpeedSlowAimRotateCueInBoard;

                var newPositionX = _moveSlider.transform.position.x;
                var newPositionY = _moveSlider.transform.position.y + difference;
                var newPositionZ = _moveSlider.transform.position.z;

                _moveSlider.transform.position = new Vector3(newPositionX, newPositionY, newPositionZ);

                if (Constance.TrickShotGameMode == "3D")
                {
                    if (rotateAngle != 0)
                    {
                        WhiteBallController.Instance.SlowRotateCue(rotateAngle);
                    }
                }
                else
                {
                    if (rotateAngle != 0)
                    {
                        WhiteBallController.Instance.SlowRotateCue(rotateAngle);
                    }
                }

                // PointerY is refreshed only after use, so each frame measures just the movement
                // since the previous one; otherwise every frame would reapply the whole drag
                // distance.
                if (Constance.TrickShotGameMode == "3D")
                {
                    PointerY = _camera3D.ScreenToWorldPoint(Input.mousePosition).y;
                }
                if (Constance.TrickShotGameMode == "2D")
                {
                    PointerY = _camera2D.ScreenToWorldPoint(Input.mousePosition).y;
                }


                // An element at or below Min jumps to element 0's start height and one at or above
                // Max to element 2's, so with the limits above an element sliding to -1.4
                // reappears at 1.
                foreach (var item in _elements)
                {
                    if (item.transform.position.y <= Min)
                    {
                        item.transform.position = new Vector3(item.transform.position.x, OneElementPositionY, item.transform.position.z);
                    }
                    else if (item.transform.position.y >= Max)
                    {
                        item.transform.position = new Vector3(item.transform.position.x, ThreeElementPositionY, item.transform.position.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The same wrap-around pass as in OnMouseDrag, but without moving the slider or the cue.
    /// </summary>
    public void ResetPositionSlowAim()
    {
        foreach (var item in _elements)
        {
            if (item.transform.position.y <= Min)
            {
                item.transform.position = new Vector3(item.transform.position.x, OneElementPositionY, item.transform.position.z);
            }
            else if (item.transform.position.y >= Max)
            {
                item.transform.position = new Vector3(item.transform.position.x, ThreeElementPositionY, item.transform.position.z);
            }
        }
    }

    /// <summary>
    /// In Trick mode a release clears the touch flags and restores the elements; in other modes
    /// only the elements are restored. Both need CanStrike and no open window.
    /// </summary>
    private void OnMouseUp()
    {
        if (!Constance.SomeWindowWasOpen)
        {
            if (Constance.GetGameMode == "Trick")
            {
                if (_strikePower_3D.CanStrike)
                {
                    Constance.SlowAimTouch = false;

                    Move = false;

                    StartPositionElement();
                    WhiteBallController.Instance.CanSlowAim = false;
                }
            }
            else
            {
                if (_strikePower_3D.CanStrike)
                {
                    StartPositionElement();
                }
            }
        }
    }
}
