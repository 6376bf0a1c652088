/*
 * Handles table touches in Trick mode. A press sets the first-touch, touched and FastRotateTrue
 * flags and, unless the spin picker is in use, starts a 0.3-second check; release clears
 * FastRotateTrue, so a short tap with a recorded ball click turns the cue quickly toward that
 * point. Dragging rotates the cue only in the 2D trick mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TableController : MonoBehaviour
{
    [SerializeField]
    private GameObject _cueInBoard;

    [SerializeField]
    private SpinController _spinController;

    [SerializeField]
    private StrikePower_3D _shotPowerScript_3D;
    void OnEnable()
    {
        _spinController.DoPointStrike = false;
    }

    public void OnMouseDown()
    {
        if (Constance.GetGameMode == "Trick" && _cueInBoard.activeSelf && !Constance.SomeWindowWasOpen)
        {
            WhiteBallController.Instance.IsFirstTouch = true;

            WhiteBallController.Instance.DisplayTouched = true;

            WhiteBallController.Instance.FastRotateTrue = true;

            if(!_spinController.DoPointStrike)
            StartCoroutine(CheckFastRotate());
        }
    }

    private IEnumerator CheckFastRotate()
    {
        yield return new WaitForSeconds(0.3f);

        // Released after 0.1 seconds with a non-zero PositionClickOntheBall, the check passes;
        // still held at 0.3 seconds, FastRotateTrue is true and nothing happens.
        if (Constance.GetGameMode == "Trick" &&
            !WhiteBallController.Instance.FastRotateTrue &&
            WhiteBallController.Instance.ClickOnTheBall &&
            !Constance.ActiveCameraRotateTable &&
            WhiteBallController.Instance.PositionClickOntheBall != Vector3.zero)
        {
            WhiteBallController.Instance.ShowClickOnTheBall();

            WhiteBallController.Instance.FastRotate(WhiteBallController.Instance.PositionClickOntheBall);

            WhiteBallController.Instance.FastRotateTrue = true;

            // Zeroing the point makes the next check fail until a new ball click is recorded.
            WhiteBallController.Instance.PositionClickOntheBall = Vector3.zero;

            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheBall, 1f);
        }
    }

    private void OnMouseDrag()
    {
        if (Constance.GetGameMode == "Trick" && _shotPowerScript_3D.CanStrike && Constance.TrickShotGameMode == "2D")
        {
            WhiteBallController.Instance.RotateCuePlayer();
        }
    }

    private void OnMouseUp()
    {
        if (Constance.GetGameMode == "Trick" && _shotPowerScript_3D.CanStrike)
        {
            WhiteBallController.Instance.DisplayTouched = false;

            WhiteBallController.Instance.FastRotateTrue = false;
        }
    }
}
