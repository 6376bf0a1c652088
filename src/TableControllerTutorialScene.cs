/*
 * Drives the hint graphics of a multi-stage tutorial table scene. Each time the object is enabled,
 * OnEnable reads ConstanseTutorial.StageTutorial, shows that stage's yellow line, arrow, hand or
 * ball markers, and starts looping coroutines that move, fade or tilt them. Several loops stop
 * their own handle, run a DOTween tween, and start a fresh coroutine from the tween's completion
 * callback, storing the new handle in the same field. Mouse input on this object is forwarded to
 * the WhiteBallControllerTutorial singleton, gated by the stage, the board cue's active state and
 * CanMoveCue. Other code ends each stage's hints through the public Stop methods and
 * DectiveYellowLine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TableControllerTutorialScene : MonoBehaviour
{
    /// <summary>
    /// Gates OnMouseDrag in stages 1 and 2. OnEnable sets it true for those stages and false for
    /// stage 3, and leaves it unchanged for stage 4.
    /// </summary>
    public bool CanMoveCue;
    /// <summary>
    /// True once the stage 2 arrow has finished fading to full alpha, and false once it has reached
    /// half alpha. ArowStage_2 reads it to pick the next fade.
    /// </summary>
    bool ActiveArrowStage_2 { get; set; }
    /// <summary>
    /// True while the stage 3 hand rests at the -28 degree x rotation. It flips only when a turn
    /// completes.
    /// </summary>
    bool HandStage_3Tilted { get; set; }
    [SerializeField] GameObject _cueInBoard;
    [SerializeField] GameObject _handMoveToDirectionStage_1;
    [SerializeField] GameObject _handMoveToDirectionStage_2;
    [SerializeField] GameObject _handStage_3;
    [SerializeField] GameObject _yellowLineDirectionStage_1;
    [SerializeField] GameObject _yellowLineDirectionStage_2;
    [SerializeField] GameObject _yellowLineDirectionStage_3;
    [SerializeField] GameObject _yellowLineDirectionStage_4;
    [SerializeField] GameObject _ArrowStage_1;
    [SerializeField] GameObject _ArrowStage_2;
    [SerializeField] GameObject _clickOnBall_1;
    [SerializeField] GameObject _clickOnBall_2;
    /// <summary>
    /// Handles of the running loops. Loops that restart themselves overwrite these with the new
    /// run, so a stop call reaches the latest one.
    /// </summary>
    Coroutine HandToDirectionCoroutine;
    Coroutine ArrowStage_1Coroutine;
    Coroutine ArrowStage_2Coroutine;
    Coroutine HandToDirectionStage_2Coroutine;
    Coroutine HandStage_3Coroutine;
    private void OnEnable()
    {
        // Hidden first in every stage. Stage 1 shows it again below, after resetting its scale and
        // height.
        _handMoveToDirectionStage_1.SetActive(false);
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                CanMoveCue = true;
                // Turning the arrow and line off before on makes them pass through disable and
                // enable again even if they were already active, so their components' OnDisable
                // and OnEnable run again.
                _ArrowStage_1.SetActive(false);
                _ArrowStage_1.SetActive(true);
                _yellowLineDirectionStage_1.SetActive(false);
                _yellowLineDirectionStage_1.SetActive(true);
                // The hand starts at zero scale and y = -0.28, grows to 0.64 over one second, then
                // fades to full alpha in 0.2 s. Only then does the rising loop start, while the
                // arrow blink loop starts at once.
                _handMoveToDirectionStage_1.transform.localScale = new Vector3(0, 0, 0);
                _handMoveToDirectionStage_1.transform.position = new Vector3(_handMoveToDirectionStage_1.transform.position.x, -0.28f, _handMoveToDirectionStage_1.transform.position.z);
                _handMoveToDirectionStage_1.SetActive(true);
                _handMoveToDirectionStage_2.SetActive(false);
                _handMoveToDirectionStage_1.transform.DOScale(new Vector3(0.64f, 0.64f, 1), 1).OnComplete(() =>
                {
                    _handMoveToDirectionStage_1.transform.GetComponent<SpriteRenderer>().DOFade(1f, 0.2f).OnComplete(() =>
                    {
                        HandToDirectionCoroutine = StartCoroutine(HandToDirection());
                    });
                });
                ArrowStage_1Coroutine = StartCoroutine(ArowStage_1());
                break;
            case 2:
                CanMoveCue = true;
                _yellowLineDirectionStage_2.SetActive(false);
                _yellowLineDirectionStage_2.SetActive(true);
                _ArrowStage_2.SetActive(false);
                _ArrowStage_2.SetActive(true);
                // Makes the first pass of ArowStage_2 fade the arrow down to half alpha.
                ActiveArrowStage_2 = true;
                _handMoveToDirectionStage_2.SetActive(true);
                HandToDirectionStage_2Coroutine = StartCoroutine(HandToDirectionStage_2());
                ArrowStage_2Coroutine = StartCoroutine(ArowStage_2());
                break;
            case 3:
                // Stage 3 locks dragging and shows a rocking hand. Its rotation is reset to zero
                // and the flag cleared, so HandStage_3 first tilts it to -28.
                _handMoveToDirectionStage_2.SetActive(false);
                CanMoveCue = false;
                _handStage_3.SetActive(true);
                Quaternion rotation = _handStage_3.transform.rotation;
                rotation.eulerAngles = new Vector3(0, 0, 0);
                _handStage_3.transform.rotation = rotation;
                HandStage_3Tilted = false;
                HandStage_3Coroutine = StartCoroutine(HandStage_3());
                _yellowLineDirectionStage_3.SetActive(false);
                _yellowLineDirectionStage_3.SetActive(true);
                _clickOnBall_1.SetActive(true);
                // Each ball marker is set to transparent white before fading in over 1.5 s. Ball 2
                // starts only after ball 1 finishes, three seconds in all.
                _clickOnBall_1.transform.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,0);
                _clickOnBall_1.transform.GetComponent<SpriteRenderer>().DOFade(1,1.5f).OnComplete(()=>
                {
                    _clickOnBall_2.SetActive(true);
                    _clickOnBall_2.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    _clickOnBall_2.transform.GetComponent<SpriteRenderer>().DOFade(1, 1.5f);
                });
                break;
            case 4:
                // Stage 4 only hides the stage 2 hand and shows its line. It starts no loops.
                _handMoveToDirectionStage_2.SetActive(false);
                _yellowLineDirectionStage_4.SetActive(true);
                break;
        }
    }
    public void OnMouseDown()
    {
        // Stages 1 to 3 set the fast-rotate flag on the white ball controller whenever the board
        // cue is active, and any other stage ignores the press. Unity sends this message only when
        // this object's collider is under the pointer.
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                if (_cueInBoard.activeSelf)
                {
                    WhiteBallControllerTutorial.Instance.FastRotateTrue = true;
                }
                break;
            case 2:
                if (_cueInBoard.activeSelf)
                {
                    WhiteBallControllerTutorial.Instance.FastRotateTrue = true;
                }
                break;
            case 3:
                if (_cueInBoard.activeSelf)
                {
                    WhiteBallControllerTutorial.Instance.FastRotateTrue = true;
                }
                break;
        }
    }
    private void OnMouseDrag()
    {
        // Only stages 1 and 2 let a drag turn the cue, and only while the board cue is active and
        // CanMoveCue is set.
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                if (_cueInBoard.activeSelf && CanMoveCue)
                {
                    WhiteBallControllerTutorial.Instance.RotateCuePlayer();
                }
                break;
            case 2:
                if (_cueInBoard.activeSelf && CanMoveCue)
                {
                    WhiteBallControllerTutorial.Instance.RotateCuePlayer();
                }
                break;
        }

    }
    IEnumerator HandToDirection()
    {
        while (true)
        {
            // A wait this short ends after about one frame, so the hand rises 0.02 world units per
            // frame and its speed depends on frame rate. From y = -0.28 it reaches 0.4 after about
            // 34 steps.
            yield return new WaitForSeconds(0.001f);
            _handMoveToDirectionStage_1.transform.position = new Vector3(_handMoveToDirectionStage_1.transform.position.x, _handMoveToDirectionStage_1.transform.position.y + 0.02f, _handMoveToDirectionStage_1.transform.position.z);
            if (_handMoveToDirectionStage_1.transform.position.y >= 0.4f)
            {
                // The loop stops its own handle and hands control to the tween chain. That chain
                // fades the hand out over 0.4 s, drops it back to y = -0.28, fades it in over 0.5
                // s, then starts a new run.
                if (HandToDirectionCoroutine != null)
                    StopCoroutine(HandToDirectionCoroutine);
                _handMoveToDirectionStage_1.transform.GetComponent<SpriteRenderer>().DOFade(0f, 0.4f).OnComplete(() =>
                {
                    _handMoveToDirectionStage_1.transform.position = new Vector3(_handMoveToDirectionStage_1.transform.position.x, -0.28f, _handMoveToDirectionStage_1.transform.position.z);
                    _handMoveToDirectionStage_1.transform.GetComponent<SpriteRenderer>().DOFade(1f, 0.5f).OnComplete(() =>
                 {
                     HandToDirectionCoroutine = StartCoroutine(HandToDirection());
                 });
                });
            }
        }
    }
    public void StopHandMoveToDirection()
    {
        // Stops the stage 1 loops and hides the arrow at once, then shrinks the hand to zero over
        // 0.28 s and deactivates it only when the shrink completes.
        if (HandToDirectionCoroutine != null)
            StopCoroutine(HandToDirectionCoroutine);
        if (ArrowStage_1Coroutine != null)
            StopCoroutine(ArrowStage_1Coroutine);
        _ArrowStage_1.SetActive(false);
        // Both loops and the hand's grow and fade tweens, whose callbacks start the loop again, are
        // stopped first. If they kept running, they could move or fade the hand again while it
        // shrinks.
        _handMoveToDirectionStage_1.transform.DOKill();
        _handMoveToDirectionStage_1.transform.GetComponent<SpriteRenderer>().DOKill();
        _handMoveToDirectionStage_1.transform.DOScale(new Vector3(0, 0, 1), 0.28f).OnComplete(() =>
         {
             _handMoveToDirectionStage_1.SetActive(false);
         });
    }
    public void DectiveYellowLine()
    {
        // Hides the current stage's yellow line. Stage 3 also fades the ball markers out in
        // reverse order of their appearance, ball 2 then ball 1, one second each, deactivating
        // each once it is transparent.
        switch (ConstanseTutorial.StageTutorial)
        {
            case 1:
                _yellowLineDirectionStage_1.SetActive(false);
                break;
            case 2:
                _yellowLineDirectionStage_2.SetActive(false);
                break;
            case 3:
                _yellowLineDirectionStage_3.SetActive(false);
                _clickOnBall_2.transform.GetComponent<SpriteRenderer>().DOFade(0, 1).OnComplete(()=> {
                    _clickOnBall_2.SetActive(false);
                    _clickOnBall_1.transform.GetComponent<SpriteRenderer>().DOFade(0, 1).OnComplete(() => {
                        _clickOnBall_1.SetActive(false);
                    });
                });
                break;
            case 4:
                _yellowLineDirectionStage_4.SetActive(false);
                break;
        }
    }
    IEnumerator ArowStage_1()
    {
        while (true)
        {
            // Toggles every two seconds with 1.5 s fades. At t = 2 the arrow fades out and is
            // deactivated at 3.5. At t = 4 it is reactivated and fades in from the zero alpha it
            // was left at, finishing at 5.5, so one blink cycle lasts four seconds. The active
            // state, not a flag, records which half of the cycle it is in.
            yield return new WaitForSeconds(2);
            if (_ArrowStage_1.activeSelf)
            {
                _ArrowStage_1.transform.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).OnComplete(() => {
                    _ArrowStage_1.SetActive(false);
                });
            }
            else
            {
                _ArrowStage_1.SetActive(true);
                _ArrowStage_1.transform.GetComponent<SpriteRenderer>().DOFade(1, 1.5f).OnComplete(() => {
                });
            }
        }
    }
    IEnumerator ArowStage_2()
    {
        while (true)
        {
            // Unlike ArowStage_1, the arrow stays active and swings between half and full alpha.
            // The flag flips only when a fade completes. Because the 1.5 s fade ends before the
            // next 2 s check, each check sees the finished state, giving a four-second cycle.
            yield return new WaitForSeconds(2);
            if (ActiveArrowStage_2)
            {
                _ArrowStage_2.transform.GetComponent<SpriteRenderer>().DOFade(0.5f, 1.5f).OnComplete(() => {
                    ActiveArrowStage_2 = false;
                });
            }
            else
            {
                _ArrowStage_2.transform.GetComponent<SpriteRenderer>().DOFade(1, 1.5f).OnComplete(() => {
                    ActiveArrowStage_2 = true;
                });
            }
        }
    }
    IEnumerator HandToDirectionStage_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.9f);
            // Unity's overloaded comparison also treats a destroyed object as null, and
            // StopHandMoveToDirectionStage_2 destroys this hand.
            if (_handMoveToDirectionStage_2 != null)
            {
                // The hand alternates between visible and hidden. Each branch stops this run,
                // fades over one second and starts a new run from the callback, so the hand stays
                // shown about 2.9 s plus the fade, then stays hidden 2.9 s before fading back in.
                if (_handMoveToDirectionStage_2.activeSelf)
                {
                    if (HandToDirectionStage_2Coroutine != null)
                        StopCoroutine(HandToDirectionStage_2Coroutine);
                    _handMoveToDirectionStage_2.transform.GetComponent<SpriteRenderer>().DOFade(0f, 1f).OnComplete(() =>
                    {
                        _handMoveToDirectionStage_2.SetActive(false);
                        HandToDirectionStage_2Coroutine = StartCoroutine(HandToDirectionStage_2());
                    });
                }
                else
                {
                    if (HandToDirectionStage_2Coroutine != null)
                        StopCoroutine(HandToDirectionStage_2Coroutine);
                    _handMoveToDirectionStage_2.SetActive(true);
                    _handMoveToDirectionStage_2.transform.GetComponent<SpriteRenderer>().DOFade(1f, 1f).OnComplete(() =>
                    {
                        HandToDirectionStage_2Coroutine = StartCoroutine(HandToDirectionStage_2());
                    });
                }
            }
        }
    }
    public void StopHandMoveToDirectionStage_2()
    {
        // Disables the hand's Animator, hides the hand and arrow, stops both stage 2 loops and
        // then destroys the hand object.
        _handMoveToDirectionStage_2.transform.GetComponent<Animator>().enabled = false;
        _handMoveToDirectionStage_2.SetActive(false);
        _ArrowStage_2.SetActive(false);
        if (HandToDirectionStage_2Coroutine != null)
            StopCoroutine(HandToDirectionStage_2Coroutine);
        if (ArrowStage_2Coroutine != null)
            StopCoroutine(ArrowStage_2Coroutine);
        _handMoveToDirectionStage_2.SetActive(false);
        _ArrowStage_2.SetActive(false);
        Destroy(_handMoveToDirectionStage_2);
    }
    IEnumerator HandStage_3()
    {
        while (true)
        {
            // Pauses one second, then turns the hand over one second to the other pose about the x
            // axis, so a full rock from 0 to -28 and back takes four seconds. Stopping its own
            // handle leaves the DORotate callback as the only thing that flips HandStage_3Tilted
            // and restarts the loop.
            yield return new WaitForSeconds(1);
            if (HandStage_3Tilted)
            {
                if (HandStage_3Coroutine != null)
                    StopCoroutine(HandStage_3Coroutine);
                Quaternion rotation = _handStage_3.transform.rotation;
                rotation.eulerAngles = new Vector3(0, 0, 0);
                _handStage_3.transform.DORotate(new Vector3(0, 0, 0),1).OnComplete(() =>
                {
                    HandStage_3Tilted = false;
                    HandStage_3Coroutine = StartCoroutine(HandStage_3());
                });
            }
            else
            {
                if (HandStage_3Coroutine != null)
                    StopCoroutine(HandStage_3Coroutine);
                Quaternion rotation = _handStage_3.transform.rotation;
                rotation.eulerAngles = new Vector3(-28, 0, 0);
                _handStage_3.transform.DORotate(new Vector3(-28, 0, 0), 1).OnComplete(() =>
                {
                    HandStage_3Tilted = true;
                    HandStage_3Coroutine = StartCoroutine(HandStage_3());
                });
            }
        }
    }
    /// <summary>
    /// Hides the stage 3 hand and stops its rocking loop and the turn whose end would start it again.
    /// </summary>
    public void StopHandStage_3()
    {
        _handStage_3.SetActive(false);
        if (HandStage_3Coroutine != null)
            StopCoroutine(HandStage_3Coroutine);
        _handStage_3.transform.DOKill();
        _handStage_3.SetActive(false);
    }

}
