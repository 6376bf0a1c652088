/*
 * Turns single-finger touches into cue control through the WhiteBallController singleton while no
 * window is open. A touch that begins in Trick mode raises the controller's first-touch, touched
 * and fast-rotate flags. Dragging calls RotateCuePlayer only when the 3D power control is not
 * pressed and slow aim is not moving. Lifting or cancelling the touch clears the touched and
 * fast-rotate flags. Two simultaneous touches take a separate path and never reach the
 * single-touch handler.
 */
using UnityEngine;

public class CameraInCue : MonoBehaviour
{
    [SerializeField]
    private StrikePower_3D _strikePower3D;

    [SerializeField]
    private SpinController _pointStrikeWhiteBall;

    [SerializeField]
    private Camera _cameraInCue;

    [SerializeField]
    private SlowAim _slowAim;
    void OnEnable()
    {

    }


    void Update()
    {
        // With exactly two fingers down the single-touch handler is skipped, so a two-finger
        // gesture can never rotate the cue.
        if (Input.touchCount == 2)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                // Get the distance between the two fingers
                Vector2 currentDistance = Input.GetTouch(0).position - Input.GetTouch(1).position;

                // Get the distance between the two fingers in the last frame
                Vector2 prevDistance = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) -
                                        (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));

                // Calculate the difference of the two distances
                float pinch = currentDistance.magnitude - prevDistance.magnitude;
                if (pinch > 0)
                {
                }
                else
                {
                }
            }
        }
        else
        {
            HandleTouchInput();
        }
    }

    private void HandleTouchInput()
    {

        // Zero or three-plus touches, or any open window, leave every flag untouched.
        if (!Constance.SomeWindowWasOpen && Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // Outside Trick mode a new touch sets no flags, but a later drag can still rotate
                // the cue.
                if (Constance.GameMode == "Trick")
                {
                    WhiteBallController.Instance.IsFirstTouch = true;
                    WhiteBallController.Instance.DisplayTouched = true;
                    WhiteBallController.Instance.FastRotateTrue = true;
                }
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // Rotation is suppressed while the power control is held so a power drag does not
                // also turn the cue; Stationary touches fall through every branch and do nothing.
                if (_strikePower3D != null && !_strikePower3D.mouseDown && !_slowAim.Move)
                {
                    WhiteBallController.Instance.RotateCuePlayer();
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // A touch canceled by the system clears the flags just as a lifted finger does.
                WhiteBallController.Instance.DisplayTouched = false;
                WhiteBallController.Instance.FastRotateTrue = false;
            }
        }
    }

    private void HandleMouseInput()
    {
        if (!Constance.SomeWindowWasOpen)
        {
            if (Input.GetMouseButtonDown(0))
            {
                WhiteBallController.Instance.IsFirstTouch = true;
                WhiteBallController.Instance.DisplayTouched = true;
                WhiteBallController.Instance.FastRotateTrue = true;
            }
            else if (Input.GetMouseButton(0))
            {
                if (_strikePower3D != null && !_strikePower3D.mouseDown && !_slowAim.Move)
                {
                    WhiteBallController.Instance.RotateCuePlayer();
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                WhiteBallController.Instance.DisplayTouched = false;
                WhiteBallController.Instance.FastRotateTrue = false;
            }
        }
    }
}
