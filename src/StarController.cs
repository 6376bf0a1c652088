/*
 * Drives the Trick-mode star progress bar. On enable it resets the bar and the three star images
 * for the current level's goal type, and starts a yellow marker sweeping back and forth. Later
 * calls from other controllers move the bar's fill and light or dim the stars. Fill changes are
 * tweened with DOTween, and the BallStrike methods call CheckTrueStar from the tween's completion
 * callback, so it reads the bar's final fillAmount. The ActiveStar flags record which stars
 * CheckTrueStar has lit. A static Instance, set in Awake, is how other code reaches the
 * controller.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarController : MonoBehaviour
{
    /// <summary>
    /// _starTrue and _starFalse are read only for their sprites, which are copied onto the three
    /// star images to show a star as earned or not.
    /// </summary>
    [SerializeField]
    private Image
        _imageStarProgress,
        _star_1,
        _star_2,
        _star_3,
        _starTrue,
        _starFalse;
    [SerializeField]
    private GameObject _starBackground;
    [SerializeField]
    private GameObject _yellowProgress;
    /// <summary>
    /// Assigned in Awake without checking for an existing instance, so a later instance replaces an
    /// earlier one.
    /// </summary>
    public static StarController Instance;
    /// <summary>
    /// Right-hand limit for the yellow marker's local x, set in OnEnable to a fifth of the marker's
    /// own rect width.
    /// </summary>
    private float MaxYellowLocalPosition;
    /// <summary>
    /// Handles of the two sweep coroutines, kept so each direction can stop itself before starting
    /// the other.
    /// </summary>
    Coroutine MoveYellowProgressPlusCoroutine;
    Coroutine MoveYellowProgressMinusCoroutine;
    /// <summary>
    /// Denominator for EditFillAmounitCoins; OnEnable sets it only when the level goal is
    /// CoinsStrike, so for other goals it keeps whatever value it had before.
    /// </summary>
    public int MaxCountCoins { get; set; }     //Max Coins For Trick mode

    /// <summary>
    /// CheckTrueStar sets a flag when it lights its star and clears it when it dims it, so repeated
    /// calls at the same fill pulse nothing; OnEnable resets all three to false.
    /// </summary>
    private bool ActiveStarOne { get; set; }
    private bool ActiveStarTwo { get; set; }
    private bool ActiveStarThree { get; set; }

    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Moves the marker one unit right every 0.2 seconds. Once x reaches MaxYellowLocalPosition it
    /// stops its own handle and starts MoveYellowProgressMinus, which walks the marker back to 0
    /// and then starts this one again. For a marker 100 wide the limit is 20, so each sweep is 20
    /// steps, about 4 seconds.
    /// </summary>
    private IEnumerator MoveYellowProgressPlus()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.2f);
            _yellowProgress.transform.localPosition = new Vector2(_yellowProgress.transform.localPosition.x + 1,
                _yellowProgress.transform.localPosition.y);
            if (_yellowProgress.transform.localPosition.x >= MaxYellowLocalPosition)
            {
                if (MoveYellowProgressPlusCoroutine != null)
                    StopCoroutine(MoveYellowProgressPlusCoroutine);
                MoveYellowProgressMinusCoroutine = StartCoroutine(MoveYellowProgressMinus());
            }
        }
    }
    private IEnumerator MoveYellowProgressMinus()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.2f);
            _yellowProgress.transform.localPosition = new Vector2(_yellowProgress.transform.localPosition.x - 1,
               _yellowProgress.transform.localPosition.y);
            // Reaching x of 0 hands control back to the rightward sweep, closing the
            // back-and-forth loop.
            if (_yellowProgress.transform.localPosition.x <= 0)
            {
                if (MoveYellowProgressMinusCoroutine != null)
                    StopCoroutine(MoveYellowProgressMinusCoroutine);
                MoveYellowProgressPlusCoroutine = StartCoroutine(MoveYellowProgressPlus());
            }
        }
    }
    void OnEnable()
    {
        // Setup runs only in Trick mode; in any other mode the bar, stars and marker are left as
        // they are.
        if (Constance.GetGameMode == "Trick")
        {           
            MaxYellowLocalPosition = _yellowProgress.transform.GetComponent<RectTransform>().rect.width / 5;         
            // The sweep restarts from the origin each time the object is enabled.
            _yellowProgress.transform.localPosition = new Vector3(0, 0, 0);
            MoveYellowProgressPlusCoroutine = StartCoroutine(MoveYellowProgressPlus());
            // The flags are cleared even for BallTime, where all stars start with the lit sprite.
            ActiveStarOne = false;
            ActiveStarTwo = false;
            ActiveStarThree = false;
            // BallTime counts down, so the bar starts full with every star lit and enlarged to
            // 1.4; other goals count up from an empty bar with unlit stars.
            if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
            {
                // For non-coin goals StartPositionForStars zeroes the fill, so the fill of 1 must
                // be set after this call.
                StartPositionForStars();
                _imageStarProgress.fillAmount = 1;
                _star_1.sprite = _starTrue.sprite;
                _star_2.sprite = _starTrue.sprite;
                _star_3.sprite = _starTrue.sprite;

                _star_1.transform.localScale=new Vector3(1.4f, 1.4f, 1.4f);
                _star_2.transform.localScale=new Vector3(1.4f, 1.4f, 1.4f);
                _star_3.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);                
            }
            else
            {
                StartPositionForStars();
                _imageStarProgress.fillAmount = 0;
                _star_1.sprite = _starFalse.sprite;
                _star_2.sprite = _starFalse.sprite;
                _star_3.sprite = _starFalse.sprite;
                if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
                {
                    // Coin goals take the bar's denominator from the level's coin count.
                    MaxCountCoins = TrickUIController.Instance._currentLevel.CountCoins;
                }
            }

            // Both strike goals shrink the stars to 0.8, the scale CheckTrueStar gives a dimmed
            // star; for goals that are neither these nor BallTime, the scale is left as it was.
            if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike || TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
            {
                _star_1.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                _star_2.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                _star_3.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
    }
    /// <summary>
    /// countdownStep selects which step of the ball-time countdown to show: 1 drains to 0.55 and
    /// dims star 2 and 3, 2 drains to 0.75 and dims star 3, 3 empties the bar and dims all. Other
    /// values do nothing.
    /// </summary>
    public void CheckStarForBallTimeMode(int countdownStep)
    {
        float AnimTime = 2;
        float MaxScale = 1.5f;
        float TimeMaxScale = 0.3f;
        float ResultScale = 0.8f;
        float TimeResultScale = 0.4f;
        // Each case tweens the bar down over 2 seconds and swaps sprites only when that finishes.
        // The star being dimmed grows to 1.5 over 0.3 seconds, takes the unlit sprite with a sound
        // at its peak, then settles to 0.8 over 0.4 seconds. The ActiveStar flags are not touched
        // here.
        switch (countdownStep)
        {
            case 1:
                SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVniz, 1);
                _imageStarProgress.DOFillAmount(0.55f, AnimTime).OnComplete(()=>
                {
                    // Earlier stars are set back to lit and later ones to unlit at once, without a
                    // pulse, so each step shows the same state whatever came before.
                    _star_1.sprite = _starTrue.sprite;
                    _star_2.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(()=> {
                        _star_2.sprite = _starFalse.sprite;
                        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseStarInStarProgress, 1);
                        _star_2.transform.DOScale(ResultScale, TimeResultScale);

                    });                                      
                    _star_3.sprite = _starFalse.sprite;
                });              
                break;
            case 2:
                SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVniz, 1);
                _imageStarProgress.DOFillAmount(0.75f, AnimTime).OnComplete(() =>
                {
                    _star_1.sprite = _starTrue.sprite;
                    _star_2.sprite = _starTrue.sprite;
                    _star_3.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                        _star_3.sprite = _starFalse.sprite;
                        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseStarInStarProgress, 1);
                        _star_3.transform.DOScale(ResultScale, TimeResultScale);
                    });
                });
                break;
            case 3:
                SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVniz, 1);
                _imageStarProgress.DOFillAmount(0, AnimTime).OnComplete(() =>
                {
                    // Only star 1 pulses in the last step; stars 2 and 3 switch to unlit straight
                    // away.
                    _star_1.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                        _star_1.sprite = _starFalse.sprite;
                        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseStarInStarProgress, 1);
                        _star_1.transform.DOScale(ResultScale, TimeResultScale);
                    });
                    _star_2.sprite = _starFalse.sprite;
                    _star_3.sprite = _starFalse.sprite;
                });
                break;
        }
    }
    /// <summary>
    /// For BallStrike goals, maps the strike count to one of three fill levels and then lets
    /// CheckTrueStar update the stars from the new fill. With maximumStrikeCount 10: 7 or fewer
    /// strikes fill to 1 and light all three stars, 8 or 9 fill to 0.85 (stars 1 and 2), and 10 or
    /// more fill to 0.65 (star 1 only). Fewer strikes therefore give a fuller bar. CoinsStrike
    /// goals get no action.
    /// </summary>
    public void MonitoringCountStar()
    {
        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
        {
        }
        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
        {
            float AnimTime = 1f;
            int maximumBallCount = GameSceneUIController.Instance.CountAllBall;
            int maximumStrikeCount = GameSceneUIController.Instance.CountAllStrike;
            int currentCountStrike = GameSceneUIController.Instance.CountCurrentStrike;
            if (currentCountStrike <= maximumStrikeCount - 3)
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVverx, 1);
                _imageStarProgress.DOFillAmount(1f, AnimTime).OnComplete(() => {
                    CheckTrueStar();
                });              
            }          
            else
            {
                if (currentCountStrike > maximumStrikeCount - 3 && currentCountStrike <= maximumStrikeCount - 1)
                {
                    SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVverx, 1);
                    _imageStarProgress.DOFillAmount(0.85f, AnimTime).OnComplete(() => {
                        CheckTrueStar();
                    });                }

                else
                {
                    if (currentCountStrike > maximumStrikeCount - 1)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVverx, 1);
                        _imageStarProgress.DOFillAmount(0.65f, AnimTime).OnComplete(() => {
                            CheckTrueStar();
                        });
                    }
                    else
                    {
                        CheckTrueStar();
                    }                    
                }
            }                           
           
        }
    }
    /// <summary>
    /// Fills the bar in proportion to strikes rather than in steps. Fill is current strikes times
    /// 0.5 divided by maximumStrikeCount, rounded to two places, so 6 strikes of 10 give 0.3 and
    /// the bar reaches 1 at twice the maximum. Here more strikes give a fuller bar. CheckTrueStar
    /// runs after the 1-second tween so the stars match the reached fill.
    /// </summary>
    public void MonitoringCountStarBallStrike()
    {
        float AnimTime = 1f;
        int maximumBallCount = GameSceneUIController.Instance.CountAllBall;
        int maximumStrikeCount = GameSceneUIController.Instance.CountAllStrike;
        int currentCountStrike = GameSceneUIController.Instance.CountCurrentStrike;
        float result = 0;    
        result = currentCountStrike * 0.5f;
        // If maximumStrikeCount is 0, the double division does not throw; it gives infinity, or
        // NaN when no strikes are counted.
        double ratio = (double)(result) / maximumStrikeCount;
        ratio = System.Math.Round(ratio, 2);
        float fillAmount = (float)ratio;
        SoundManager.Instance.PlaySound(SoundManager.Instance.StarProgressVverx, 1);
        _imageStarProgress.DOFillAmount(fillAmount, AnimTime).OnComplete(() => {
            CheckTrueStar();
        });  
    
    }

    /// <summary>
    /// Sets the coin fill at once, with no tween and no star update: 7 coins with MaxCountCoins 20
    /// give 0.35. Image.fillAmount keeps the stored value within 0 to 1.
    /// </summary>
    public void EditFillAmounitCoins(int CurrentCountCoins)
    {
        double fill = ((double)CurrentCountCoins)/MaxCountCoins;
        fill = System.Math.Round(fill, 2);
        _imageStarProgress.fillAmount = (float)fill;        
    }
    /// <summary>
    /// Brings the star sprites in line with the bar. For CoinsStrike it ignores the fill and lights
    /// all three stars with a slow pulse to 1.6 and back to 1.4. For other goals it compares
    /// fillAmount with 0.5, 0.75 and 0.99, the same fractions StartPositionForStars uses to place
    /// the stars along the bar.
    /// </summary>
    public void CheckTrueStar()
    {
        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
        {
            float MaxScale = 1.6f;
            float TimeMaxScale = 0.8f;
            float ResultScale = 1.4f;
            float TimeResultScale = 0.8f;

            _star_1.sprite = _starTrue.sprite;
            _star_2.sprite = _starTrue.sprite;
            _star_3.sprite = _starTrue.sprite;
            _star_1.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                _star_1.sprite = _starTrue.sprite;
                _star_1.transform.DOScale(ResultScale, TimeResultScale);
            });
            _star_2.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                _star_2.sprite = _starTrue.sprite;
                _star_2.transform.DOScale(ResultScale, TimeResultScale);
            });
            _star_3.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                _star_3.sprite = _starTrue.sprite;
                _star_3.transform.DOScale(ResultScale, TimeResultScale);
            });
        }  
        else
        {
            float MaxScale = 1.55f;
            float TimeMaxScale = 0.3f;
            float ResultScale = 1.4f;
            float TimeResultScale = 0.4f;

            float FillMeterStar1 = 0.5f;
            float FillMeterStar2 = 0.75f;
            float FillMeterStar3 = 0.99f;

            // Lighting is checked from star 1 upward and only once fill reaches 0.5; a flag that
            // is already set means the star was lit on an earlier call, so it is skipped.
            if (_imageStarProgress.fillAmount >= FillMeterStar1)
            {
                if (ActiveStarOne == false)
                {
                    ActiveStarOne = true;
                    _star_1.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                        // The sprite is checked when the grow tween ends. A star that already has
                        // the lit sprite, as after the BallTime start, pulses silently; otherwise
                        // it takes the lit sprite with a sound at the peak.
                        if (_star_1.sprite == _starTrue.sprite)
                        {
                            _star_1.transform.DOScale(ResultScale, TimeResultScale);
                        }
                        else
                        {
                            SoundManager.Instance.PlaySound(SoundManager.Instance.Show_Star_In_Star_Progress, 1);
                            _star_1.sprite = _starTrue.sprite;
                            _star_1.transform.DOScale(ResultScale, TimeResultScale);
                        }
                    });
                }

                if (_imageStarProgress.fillAmount >= FillMeterStar2)
                {

                    if (ActiveStarTwo == false)
                    {
                        ActiveStarTwo = true;
                        _star_2.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                            if (_star_2.sprite == _starTrue.sprite)
                            {
                                _star_2.transform.DOScale(ResultScale, TimeResultScale);
                            }
                            else
                            {
                                SoundManager.Instance.PlaySound(SoundManager.Instance.Show_Star_In_Star_Progress, 1);
                                _star_2.sprite = _starTrue.sprite;
                                _star_2.transform.DOScale(ResultScale, TimeResultScale);
                            }
                        });
                    }
                }
                if (_imageStarProgress.fillAmount >= FillMeterStar3)
                {
                    if (ActiveStarThree == false)
                    {
                        ActiveStarThree = true;
                        _star_3.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                            if (_star_3.sprite == _starTrue.sprite)
                            {
                                _star_3.transform.DOScale(ResultScale, TimeResultScale);
                            }
                            else
                            {
                                SoundManager.Instance.PlaySound(SoundManager.Instance.Show_Star_In_Star_Progress, 1);
                                _star_3.sprite = _starTrue.sprite;
                                _star_3.transform.DOScale(ResultScale, TimeResultScale);
                            }
                        });
                    }
                }
            }
            // Dimming runs after lighting and checks from star 3 down. It clears the flag at once,
            // then at the pulse peak sets the unlit sprite and shrinks the star to 0.8. Example: a
            // fill dropping from 1 to 0.85 dims only star 3, since stars 1 and 2 stay above their
            // thresholds.
            if (_imageStarProgress.fillAmount < FillMeterStar3)
            {
                if (ActiveStarThree == true)
                {
                    ActiveStarThree = false;
                    _star_3.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                        _star_3.sprite = _starFalse.sprite;
                        SoundManager.Instance.PlaySound(SoundManager.Instance.Show_Star_In_Star_Progress, 1);
                        _star_3.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), TimeResultScale);
                    });
                }

            }
            if (_imageStarProgress.fillAmount < FillMeterStar2)
            {
                if (ActiveStarTwo == true)
                {
                    ActiveStarTwo = false;
                    _star_2.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                        _star_2.sprite = _starFalse.sprite;
                        SoundManager.Instance.PlaySound(SoundManager.Instance.Show_Star_In_Star_Progress, 1);
                        _star_2.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), TimeResultScale);
                    });
                }

            }
            if (_imageStarProgress.fillAmount < FillMeterStar1)
            {
                if (ActiveStarOne == true)
                {
                    ActiveStarOne = false;
                    _star_1.transform.DOScale(MaxScale, TimeMaxScale).OnComplete(() => {
                        _star_1.sprite = _starFalse.sprite;
                        SoundManager.Instance.PlaySound(SoundManager.Instance.Show_Star_In_Star_Progress, 1);
                        _star_1.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), TimeResultScale);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Coin goals group the stars around the background's centre (its localPosition.x), a fifth of
    /// a star's width apart; other goals place them along the bar at their fill thresholds.
    /// </summary>
    public void StartPositionForStars()
    {

        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
        {
            // Coin goals space the stars a fifth of each outer star's own rect width apart; y is
            // kept and z is taken from the background.
            float middleImagePosition = _starBackground.transform.localPosition.x;
            _star_1.transform.localPosition = new Vector3(middleImagePosition - _star_1.transform.GetComponent<RectTransform>().rect.width / 5f, _star_1.transform.localPosition.y, _starBackground.transform.localPosition.z);
            _star_2.transform.localPosition = new Vector3(middleImagePosition, _star_2.transform.localPosition.y, _starBackground.transform.localPosition.z);
            _star_3.transform.localPosition = new Vector3(middleImagePosition + _star_3.transform.GetComponent<RectTransform>().rect.width / 5f, _star_3.transform.localPosition.y, _starBackground.transform.localPosition.z);           
        }
        else
        {
            // Because the fill is cleared here, a caller that wants another fill, as OnEnable does
            // for BallTime, must set it afterwards.
            _imageStarProgress.fillAmount = 0;     
            // Treats the background's localPosition.x as its centre: with x at 0 and width 400,
            // the left edge is -200 and the stars land at 0, 100 and 196.
            float leftPositionImage = _starBackground.transform.localPosition.x - _starBackground.transform.GetComponent<RectTransform>().rect.width / 2;
            float firstStarPosition = leftPositionImage + _starBackground.transform.GetComponent<RectTransform>().rect.width * 0.50f;          
            _star_1.transform.localPosition = new Vector3(firstStarPosition, _star_1.transform.localPosition.y, _starBackground.transform.localPosition.z);
            float secondStarPosition = leftPositionImage + _starBackground.transform.GetComponent<RectTransform>().rect.width * 0.75f;
            _star_2.transform.localPosition = new Vector3(secondStarPosition, _star_2.transform.localPosition.y, _starBackground.transform.localPosition.z);
            float thirdStarPosition = leftPositionImage + _starBackground.transform.GetComponent<RectTransform>().rect.width * 0.99f;
            _star_3.transform.localPosition = new Vector3(thirdStarPosition, _star_3.transform.localPosition.y, _starBackground.transform.localPosition.z);
        }
    }

  
}
