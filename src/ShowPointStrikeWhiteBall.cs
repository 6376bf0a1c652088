/*
 * Opens the spin picker when this object is pressed in Trick mode while a strike is allowed and no
 * mission or other window is open. It marks the spin controller as touched, plays the show sound,
 * sets SpinController.DoPointStrike and starts the fade-in animations that
 * SpinController.HideController later reverses. Start must have cached both animators before the
 * first press.
 */
using UnityEngine;

public class ShowPointStrikeWhiteBall : MonoBehaviour
{
    [SerializeField]
    private GameObject BigBall;
    [SerializeField]
    private StrikePower_3D _strikePower_3D;
    [SerializeField]
    private GameObject BG;
    [SerializeField]
    private SpinController _spinController;

    private Animator _bigBallAnimator;
    private Animator _bgAnimator;

    // Start is called before the first frame update
    void Start()
    {
        _bigBallAnimator = BigBall.GetComponent<Animator>();
        _bgAnimator = BG.GetComponent<Animator>();
    }

    private void OnMouseDown()
    {
        if (Constance.GetGameMode == "Trick" && !WhiteBallController.Instance.MissionWindowActive && _strikePower_3D.CanStrike && !Constance.SomeWindowWasOpen)
        {
            Constance.SpinControllerTouch = true;
            SoundManager.Instance.PlaySound(SoundManager.Instance.ShowPointStrike, 1f);
            _spinController.DoPointStrike = true;
            _bigBallAnimator.Play("CueSpinFade");
            _bgAnimator.Play("ChangeAlpha");
        }
    }
}
