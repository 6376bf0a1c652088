/*
 * Lets the player pick cue spin. While pressed in Trick mode, a circle on the enlarged ball
 * follows the pointer, kept near the first pressed position, and a small button circle copies that
 * motion at 1/2.4 scale. The button's offset from its Start position becomes
 * WhiteBallController.TrickShotAdd. Release fades the picker out through HideController, and
 * ResetPositions returns both circles to their Start positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpinController : MonoBehaviour
{
    [SerializeField]
    private Camera CameraInTrickShot;

    [SerializeField]
    private GameObject CircleInBigBall;
    [SerializeField]
    private GameObject CircleInBallButton;

    [SerializeField]
    private GameObject BG;

    public bool MouseDown;

    private Vector3 StartPosition;
    private Vector3 InitialPosition;
    private Vector3 InitialPositionCircleInBallButton;

    /// <summary>
    /// Cleared in HideController, so the initial positions are captured again on the first press
    /// after each hide.
    /// </summary>
    private bool WasFirstTouch;

    private WhiteBallController _whiteBallController;

    public bool DoPointStrike { get; set; }

    private Vector3 LocalPosition;

    /// <summary>
    /// Unlike WasFirstTouch, nothing here clears CenterStartSet, so the clamp centre stays at the
    /// very first press position.
    /// </summary>
    private bool CenterStartSet;
    private Vector3 CenterStart;

    private Coroutine WaitCoroutine;

    // Start is called before the first frame update
    void Start()
    {
        _whiteBallController = GameObject.Find("WhiteBall").GetComponent<WhiteBallController>();

        StartPosition = CircleInBallButton.transform.localPosition;

        LocalPosition = CircleInBigBall.transform.localPosition;

        DoPointStrike = false;
    }

    public void ResetPositions()
    {
        CircleInBigBall.transform.localPosition = LocalPosition;
        CircleInBallButton.transform.localPosition = StartPosition;

        if (Constance.GetGameMode == "Trick" && _whiteBallController == null)
        {
            _whiteBallController = GameObject.Find("WhiteBall").GetComponent<WhiteBallController>();
        }

        DoPointStrike = false;
    }

    public void HideController()
    {
        if (DoPointStrike)
        {
            DoPointStrike = false;

            MouseDown = false;

            WasFirstTouch = false;

            SoundManager.Instance.PlaySound(SoundManager.Instance.ShowPointStrike, 1f);

            GameObject.Find("BigBall").GetComponent<Animator>().Play("CueSpinFadeOut");
            BG.GetComponent<Animator>().Play("ChangeAlphaBackwards");

            BG.GetComponent<BoxCollider>().enabled = false;

            // The coroutine stores itself in WaitCoroutine so that it can stop itself once done.
            WaitCoroutine = StartCoroutine(WaitFadeSpin());

            Constance.SpinControllerTouch = false;
        }


    }

    /// <summary>
    /// One second after the fade starts, DoPointStrike is cleared again; until then OnMouseUp's
    /// reassignment keeps it true, which stops TableController from starting its fast-rotate check.
    /// </summary>
    private IEnumerator WaitFadeSpin()
    {
        yield return new WaitForSeconds(1f);
        DoPointStrike = false;

        if (WaitCoroutine != null)
        {
            StopCoroutine(WaitCoroutine);
        }
    }


    private void OnMouseDown()
    {
        if (Constance.GetGameMode == "Trick" | Constance.GetGameMode == "Bot" | Constance.GetGameMode == "Tourney")
        {
            DoPointStrike = true;

            if (!WasFirstTouch)
            {
                WasFirstTouch = true;

                InitialPosition = CircleInBigBall.transform.position;

                InitialPositionCircleInBallButton = CircleInBallButton.transform.localPosition;
            }

            if (!CenterStartSet)
            {
                CenterStartSet = true;
                CenterStart = CircleInBigBall.transform.position;
            }


            MouseDown = true;
        }


    }

    private void OnMouseUp()
    {
        if (Constance.GetGameMode == "Trick" | Constance.GetGameMode == "Bot" | Constance.GetGameMode == "Tourney")
        {
            HideController();
            DoPointStrike = true;
        }
    }

    private void OnMouseOver()
    {
        if (Constance.GetGameMode == "Trick" && MouseDown)
        {
            var pos = CircleInBigBall.transform.position;
            var z = pos.z;
            pos.x = Input.mousePosition.x;
            pos.y = Input.mousePosition.y;
            pos = CameraInTrickShot.ScreenToWorldPoint(pos);
            pos.z = z;

            var distanceFromCenter = Vector3.Distance(pos, CenterStart);

            // Points farther than 1.3 from CenterStart are pulled back along the same direction to
            // 1.2 in the XY plane: a pointer at CenterStart + (2, 0) lands at CenterStart + (1.2,
            // 0). Points between 1.2 and 1.3 stay as they are.
            if (distanceFromCenter > 1.3f)
            {
                pos -= CenterStart;
                pos.z = 0f;
                pos.Normalize();
                pos *= 1.2f;
                pos += CenterStart;
                pos.z = z;

            }


            CircleInBigBall.transform.position = pos;

            var offset = pos - InitialPosition;
            offset.z = 0f;

            // The button moves by the big circle's offset from its first-touch position divided by
            // 2.4: an offset of (0.48, 0) moves it by (0.2, 0).
            CircleInBallButton.transform.localPosition = InitialPositionCircleInBallButton + (offset / 2.4f);

            var dif = CircleInBallButton.transform.localPosition - StartPosition;

            var newPower = 1000.1f;
            // Button X drives the Y component and button Y the Z component, both negated and
            // scaled by 1000.1: a difference of (0.01, -0.02) gives TrickShotAdd (0, -10.001,
            // 20.002).
            _whiteBallController.TrickShotAdd = new Vector3(0f, -dif.x * newPower, -dif.y * newPower);
        }
    }

}
