/*
 * Runs the in-game HUD for the "Trick" game mode. OnEnable reads the current level from
 * TrickUIController and sets up counters, panels and lives for one of three target types: balls
 * with strikes, balls against a timer, or coins with strikes. Gameplay code then calls the public
 * methods to report lost lives, potted balls, strikes and coins. Those methods update the texts,
 * ask StarController to re-rate stars and tell GameController when the level is won or failed. The
 * countdown, the pulsing heart glow and the heart-break animation all run as coroutines on this
 * one component, so AddTimeForWatchVideo's StopAllCoroutines halts every one of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameSceneUIController : MonoBehaviour
{
    [SerializeField] private GameObject _panelLightTest;
    [SerializeField] private Button _buttonTestSettings;
    [SerializeField] private Camera _cameraPot_UpLeft;
    [SerializeField] private Camera _cameraPot_UpCenter;
    [SerializeField] private Camera _cameraPot_UpRight;
    [SerializeField] private Camera _cameraPot_DownLeft;
    [SerializeField] private Camera _cameraPot_DownCenter;
    [SerializeField] private Camera _cameraPot_DownRight;
    [SerializeField] private Camera _camera2D;
    [SerializeField] private Camera _cameraGeneralLeft;
    [SerializeField] private Camera _cameraGeneralRight;
    [SerializeField] private Camera _cameraInCue;



    [SerializeField] private GameObject _countLivePanel;
    [SerializeField] private GameObject _trickPanel;
    [SerializeField] private GameObject _countTimePanel;
    [SerializeField] private GameObject _countStrikePanel;
    [SerializeField] private GameObject _countBallInPocketPanel;
    [SerializeField] private GameObject _countCoinsPanel;
    [SerializeField] TrickCoinsObjectController _trickCoinsController;


    /// <summary>
    /// Assigned in Awake; a later instance that wakes replaces it.
    /// </summary>
    public static GameSceneUIController Instance;
    [SerializeField] private Text _textCountTime;
    [SerializeField] private Text _textAllBalls;
    [SerializeField] private Text _textCurrentCountBall;
    [SerializeField] private Text _textAllCountCoins;
    [SerializeField] private Text _textCurrentCountCoins;
    [SerializeField] private Text _textAllCountStrike;
    [SerializeField] private Text _textCurrentCountStrike;

    [SerializeField] private GameController _gameController;
    [SerializeField] private GameObject _pointStrikeWhiteBall;

    [SerializeField] private Text _textCountLife;
    [SerializeField] private Button _buttonAddLive;

    /// <summary>
    /// Seconds left on the BallTime countdown. TimerStart lowers it by one every 1.9 seconds of
    /// scaled time, and AddTimeForWatchVideo overwrites it.
    /// </summary>
    public int CountSecond;



    /// <summary>
    /// Handle to the running TimerStart, so that StopTimerCoroutine and TimerStart itself can stop
    /// it. It stays null until a BallTime level or AddTimeForWatchVideo starts the timer.
    /// </summary>
    private Coroutine _timerCoroutine;
    [SerializeField] private GameObject _crashHeartBlock;
    [SerializeField] private GameObject _crashHeartTopLeft;
    [SerializeField] private GameObject _crashHeartTopRight;
    [SerializeField] private GameObject _crashHeartDownRight;
    [SerializeField] private GameObject _crashHeartDown;
    [SerializeField] private Image _imageHeartBlur;
    [SerializeField] private GameObject _iconHeart;

    /// <summary>
    /// Strike limit. BallStrike sets it to the level's CountStrike + 3, CoinsStrike to CountStrike
    /// alone, and AddStrikeForWatchVideo to CountStrike plus the extra amount.
    /// </summary>
    public int CountAllStrike { get; set; }
    public int CountCurrentStrike { get; set; }

    /// <summary>
    /// Set to true when the countdown hits zero while WasStrikeTrickMode is true, instead of
    /// failing the level at once. OnEnable and AddTimeForWatchVideo set it back to false.
    /// </summary>
    public bool StopTimer { get; set; }


    public int CountPottedBall { get; set; }

    public int CountAllBall { get; set; }

    public int CountLife { get; set; }

    public int CountAllCoins { get; set; }
    public int CountCurrentCoins { get; set; }

    /// <summary>
    /// Rest positions of the four heart pieces. They are captured in OnEnable's Trick branch before
    /// anything moves, and Crash puts the pieces back here before and after each animation.
    /// </summary>
    public Vector3 StartPositionCrashTopLeft;
    public Vector3 StartPositionCrashTopRight;
    public Vector3 StartPositionCrashDownRightt;
    public Vector3 StartPositionCrashDown;

    /// <summary>
    /// Handles for the alpha ping-pong. Each coroutine stops itself through its own handle, so each
    /// handle must hold the coroutine it belongs to when it is started.
    /// </summary>
    Coroutine MaxBlurAlphaCoroutine;
    Coroutine MinBlurAlphaCoroutine;

    /// <summary>
    /// One-shot latches, set to true in OnEnable's BallTime branch. Each star band in TimerStart
    /// reports to StarController only while its latch is still true, and then clears it.
    /// </summary>
    public bool ActiveStarTimeOne { get; set; }

    public bool ActiveStarTimeTwo { get; set; }

    public bool ActiveStarTimeThree { get; set; }


    /// <summary>
    /// Pending-loss flag. CheckMinusLife takes a life only while it is true, and MinusLife clears
    /// it again in both of its branches.
    /// </summary>
    public bool MinusCountLife { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Both listeners are added once here, not in OnEnable, so enabling the object again does
        // not add duplicate handlers.
        _buttonAddLive.onClick.AddListener(AddLive);
        _buttonTestSettings.onClick.AddListener(ClickButtonTestSettinhs);

    }

    private void ClickButtonTestSettinhs()
    {
        // Toggles the test panel. OnEnable also hides it every time the object is enabled.
        if (_panelLightTest.activeSelf ==true)
        {
            _panelLightTest.SetActive(false);
        }
        else
        {
            _panelLightTest.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Every counter panel is hidden first so that each target-type branch below turns on only
        // the panels it uses. This runs on every enable, so counters are reset each time.
        _panelLightTest.SetActive(false);
        _countBallInPocketPanel.SetActive(false);
        _countCoinsPanel.SetActive(false);
        _countLivePanel.SetActive(false);
        _countStrikePanel.SetActive(false);
        _countTimePanel.SetActive(false);
        // Cleared here. AddCurrentCountStrike then adds one per strike, and TimerStart overwrites
        // it with the seconds left.
        Constance.ResultWinsLevel = 0;
        // Only "Trick" is handled. For any other mode the panels stay hidden and the counters keep
        // their values.
        switch (Constance.GetGameMode)
        {
            case "Trick":
                StartPositionCrashTopLeft = _crashHeartTopLeft.transform.localPosition;
                StartPositionCrashTopRight = _crashHeartTopRight.transform.localPosition;
                StartPositionCrashDownRightt = _crashHeartDownRight.transform.localPosition;
                StartPositionCrashDown = _crashHeartDown.transform.localPosition;

                _textCountLife.color = new Color(255f, 255f, 255f);
                CountPottedBall = 0;
                CountAllBall = 0;
                CountSecond = 0;
                CountAllCoins = 0;
                CountCurrentCoins = 0;
                CountAllStrike = 0;
                CountCurrentStrike = 0;
                _countStrikePanel.SetActive(false);
                MinusCountLife = false;
                _trickPanel.SetActive(true);
                _countLivePanel.SetActive(true);

                // The glow starts at an alpha of 0.7. BlurAlphaMax then pulses it 0.7 → 0.9 → 0.7,
                // taking 0.8 s for each half.
                _imageHeartBlur.transform.GetComponent<CanvasGroup>().alpha = 0.7f;
                MaxBlurAlphaCoroutine = StartCoroutine(BlurAlphaMax());

                // Lives are the level's strike count plus three. For example, CountStrike 5 gives
                // 8 lives. The BallTime and CoinsStrike branches hide the lives panel again.
                CountLife = TrickUIController.Instance._currentLevel.CountStrike + 3;

                if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
                {
                    _pointStrikeWhiteBall.SetActive(true);
                    _countTimePanel.SetActive(false);
                    CountAllBall = TrickUIController.Instance._currentLevel.CountBall;
                    _textAllBalls.text = CountAllBall.ToString();
                    _textCurrentCountBall.text = CountPottedBall.ToString();
                    _countBallInPocketPanel.SetActive(true);




                    _textCountLife.text = CountLife.ToString();
                    _countStrikePanel.SetActive(false);

                    // The strike total equals the life total here. The strike panel is off, so
                    // only the current-strike text is refreshed.
                    CountAllStrike = TrickUIController.Instance._currentLevel.CountStrike + 3;
                    CountCurrentStrike = 0;
                    _textCurrentCountStrike.text = CountCurrentStrike.ToString();

                }
                else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
                {
                    _pointStrikeWhiteBall.SetActive(true);

                    ActiveStarTimeOne = true;
                    ActiveStarTimeTwo = true;
                    ActiveStarTimeThree = true;
                    StopTimer = false;
                    _countTimePanel.SetActive(true);
                    // The countdown starts two seconds above CountTime. With CountTime 60 it
                    // starts at 62, and the first tick gives 61, which is above every star band in
                    // TimerStart, so those extra seconds never change stars.
                    CountSecond = TrickUIController.Instance._currentLevel.CountTime + 2;
                    _textCountTime.text = CountSecond.ToString();

                    CountAllBall = TrickUIController.Instance._currentLevel.CountBall;
                    _textAllBalls.text = CountAllBall.ToString();
                    _textCurrentCountBall.text = CountPottedBall.ToString();
                    _countBallInPocketPanel.SetActive(true);


                    // A BallTime level is the only branch that starts the timer, so
                    // _timerCoroutine stays null on other target types.
                    _timerCoroutine = StartCoroutine(TimerStart());



                    _countLivePanel.SetActive(false);

                }
                else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
                {
                    _countStrikePanel.SetActive(true);
                    _countCoinsPanel.SetActive(true);
                    _countTimePanel.SetActive(false);
                    _pointStrikeWhiteBall.SetActive(false);
                    _countBallInPocketPanel.SetActive(false);

                    _textCountLife.text = CountLife.ToString();
                    // Unlike BallStrike, the strike limit here is exactly the level's CountStrike,
                    // with no +3.
                    CountAllStrike = TrickUIController.Instance._currentLevel.CountStrike;
                    _textAllCountStrike.text = CountAllStrike.ToString();


                    _textAllCountCoins.text = TrickUIController.Instance._currentLevel.CountCoins.ToString();


                    CountCurrentStrike = 0;
                    _textCurrentCountStrike.text = CountCurrentStrike.ToString();
                    CountCurrentCoins = 0;
                    _textCurrentCountCoins.text = CountCurrentCoins.ToString();

                    // The coin goal that CheckStateCoins compares against CountCurrentCoins.
                    CountAllCoins = TrickUIController.Instance._currentLevel.CountCoins;

                    _countLivePanel.SetActive(false);

                }

                break;
        }
    }

    /// <summary>
    /// Waits 4.2 s, then plays Tic, Tac, Tic, Tac 0.7 s apart, so the last sound plays 6.3 s after
    /// the coroutine starts.
    /// </summary>
    private IEnumerator TicTacTimeStart()
    {
        yield return new WaitForSeconds(3.5f);

        yield return new WaitForSeconds(0.7f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.Tic, 1);

        yield return new WaitForSeconds(0.7f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.Tac, 1);

        yield return new WaitForSeconds(0.7f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.Tic, 1);

        yield return new WaitForSeconds(0.7f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.Tac, 1);

    }

    /// <summary>
    /// Resets the combo and takes one life. At exactly zero the text turns red. Above zero the text
    /// is updated. Once CountLife drops below zero, neither branch runs, so the text, the flag and
    /// the crash animation are left untouched.
    /// </summary>
    public void MinusLife()
    {
        Constance.CountCombo = 0;
        CountLife--;
        if (CountLife == 0)
        {
            _textCountLife.text = "0";
            _textCountLife.color = new Color(255f, 0, 0);
            MinusCountLife = false;
            CrashHeart();
        }
        else if (CountLife >= 0)
        {
            _textCountLife.text = CountLife.ToString();
            MinusCountLife = false;
            CrashHeart();
        }
    }

    public void AddLife(int count)
    {
        CountLife = CountLife+count;
        _textCountLife.text = CountLife.ToString();
        _textCountLife.color = new Color32(255, 255, 255, 255);
    }


    /// <summary>
    /// Takes a life only when one is pending and reports whether the count is still at zero or
    /// above. For example, 1 → 0 returns true and 0 → -1 returns false. With nothing pending it
    /// returns true and leaves CountLife alone.
    /// </summary>
    public bool CheckMinusLife()
    {
        bool hasLivesLeft = false;
        if (MinusCountLife == true)
        {
            MinusLife();
            if (CountLife >= 0)
            {
                hasLivesLeft = true;
            }
            else if (CountLife < 0)
            {
                hasLivesLeft = false;
            }
        }
        else
        {
            hasLivesLeft = true;
        }
        return hasLivesLeft;
    }

    public void AddPottedBall()
    {
        // The counter and text are updated before the star check, so StarController is called
        // after the new count is shown.
        CountPottedBall++;
        _textCurrentCountBall.text = CountPottedBall.ToString();

        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
        {
            // In BallStrike, StarController.MonitoringCountStarBallStrike is used while
            // GameController's CheckCountPottedBall differs from CountAllBall, and
            // MonitoringCountStar once they are equal.
            if (_gameController.CheckCountPottedBall != CountAllBall)
            {
                StarController.Instance.MonitoringCountStarBallStrike();
            }
            else
            {
                StarController.Instance.MonitoringCountStar();
            }
        }
        else
        {
            StarController.Instance.MonitoringCountStar();
        }
        
    }


    public void AddTimeForWatchVideo(int count)
    {
        // Stops every coroutine on this component, which includes the glow pulse and any
        // heart-break delay, before the timer is restarted.
        StopAllCoroutines();
        Debug.Log("AddTimeForWatchVideo = " + count);
        // The new time replaces the old time rather than adding to it: 3 s left plus a count of 30
        // gives 30. The star latches are not reset, so stars already lost stay lost.
        CountSecond = count;
        StopTimer = false;
        _textCountTime.text = CountSecond.ToString();
        _timerCoroutine = StartCoroutine(TimerStart());
    }

    public void AddStrikeForWatchVideo(int count)
    {
        // Built from the level's base CountStrike, not the current total. CountStrike 5 and count
        // 3 give 8, even if extras were granted before.
        CountAllStrike = TrickUIController.Instance._currentLevel.CountStrike + count;
        _textAllCountStrike.text = CountAllStrike.ToString();
        // Resumes play the same way as the "continue" path in CheckStateCoins.
        WhiteBallController.Instance.ContinueGameTrickModeCoins();
        _trickCoinsController.ResetColorSector();
    }

    public void AddCurrentCountStrike()
    {
        Constance.ResultWinsLevel++;
        // The count always goes up; the text below is refreshed only while its object is active.
        CountCurrentStrike++;
        if (_textCurrentCountStrike.gameObject.activeSelf == true)
        {
            _textCurrentCountStrike.text = CountCurrentStrike.ToString();
        }

    }

    public void StopTimerCoroutine()
    {
        // Guarded because the timer is started only in BallTime mode or after
        // AddTimeForWatchVideo.
        if (_timerCoroutine != null)
        {
            StopCoroutine(_timerCoroutine);
        }
    }

    private IEnumerator TimerStart()
    {
        while (true)
        {
            // One countdown "second" lasts 1.9 s of scaled time.
            yield return new WaitForSeconds(1.9f);
            CountSecond--;
            Constance.ResultWinsLevel = CountSecond;


            // Star bands come from CountTime. For CountTime 100: three-star minimum 60, two-star
            // minimum (60×2)/3 = 40, one-star minimum 40/3 = 13 by integer division.
            int TimeTreeStarMin = TrickUIController.Instance._currentLevel.CountTime-40;
            int TimeTwoStarMin = (TimeTreeStarMin *2)/3;
            int TimeOneStarMin = TimeTwoStarMin/3;


            // No change while the time is in the top band, for example 100..60 above.
            if (CountSecond >= TimeTreeStarMin & CountSecond <= TrickUIController.Instance._currentLevel.CountTime)
            {


            }
            else if (CountSecond >= TimeTwoStarMin & CountSecond < TimeTreeStarMin)
            {
                if (ActiveStarTimeThree == true)
                {
                    ActiveStarTimeThree = false;

                    StarController.Instance.CheckStarForBallTimeMode(2);


                }

            }
            else if (CountSecond >= TimeOneStarMin & CountSecond < TimeTwoStarMin)
            {
                if (ActiveStarTimeTwo == true)
                {
                    ActiveStarTimeTwo = false;

                    StarController.Instance.CheckStarForBallTimeMode(1);


                }
            }
            else if (CountSecond > 0 & CountSecond < TimeOneStarMin && ActiveStarTimeOne == true)
            {
                ActiveStarTimeOne = false;

                StarController.Instance.CheckStarForBallTimeMode(3);


            }


            _textCountTime.text = CountSecond.ToString();
            if (CountSecond == 0)
            {
                // Stops this very coroutine. The rest of this block still runs before it ends at
                // the next yield.
                StopCoroutine(_timerCoroutine);
                // If a strike is still under way, only StopTimer is raised. Otherwise the level
                // fails right away and GameController is told that the timer stopped.
                if (WhiteBallController.Instance.WasStrikeTrickMode)
                {
                    StopTimer = true;
                }
                else
                {

                    _gameController.TrickLevelFaild();
                    _gameController.StopTimerTrickModeTime();
                }
            }
        }
    }

    public void FlyHeartAfterWinner()
    {
        // Either outcome of the life check leads to TrickLevelComplete.
        if (CountLife > 0)
        {
            _gameController.TrickLevelComplete();
        }
        else
        {
            _gameController.TrickLevelComplete();
        }
    }

    private void AddLive()
    {
        WindowController.Instance.ShowWindow("AddLiveWindow");
    }

    private void SelectCue()
    {
        WindowController.Instance.ShowWindow("SelectCueWindow");
    }

    public void CrashHeart()
    {
        // The sound plays at once, and the visuals follow after Crash's 0.8 s delay. Each call
        // starts its own Crash coroutine.
        SoundManager.Instance.PlaySound(SoundManager.Instance.NegativeStrike, 1f);
        StartCoroutine(Crash());
    }

    private IEnumerator Crash()
    {
        yield return new WaitForSeconds(0.8f);
        // The intact heart and its glow are hidden while the pieces are shown. The DownRight
        // chain's final callback brings them back.
        _imageHeartBlur.enabled= false;
        _iconHeart.SetActive(false);
        _crashHeartBlock.SetActive(true);
        // Pieces start from the positions captured in OnEnable, so each crash looks the same.
        _crashHeartTopLeft.transform.localPosition = StartPositionCrashTopLeft;
        _crashHeartTopRight.transform.localPosition = StartPositionCrashTopRight;
        _crashHeartDownRight.transform.localPosition = StartPositionCrashDownRightt;
        _crashHeartDown.transform.localPosition = StartPositionCrashDown;
        // An earlier crash's tweens are killed, and scale and position reset, before the pieces
        // are shown, so an earlier crash that did not finish cannot shrink, move or hide them.
        _crashHeartTopLeft.transform.DOKill();
        _crashHeartTopRight.transform.DOKill();
        _crashHeartDownRight.transform.DOKill();
        _crashHeartDown.transform.DOKill();
        _crashHeartTopLeft.transform.localScale = new Vector3(1f,1f,1f);
        _crashHeartTopRight.transform.localScale = new Vector3(1f, 1f, 1f);
        _crashHeartDownRight.transform.localScale = new Vector3(1f, 1f, 1f);
        _crashHeartDown.transform.localScale = new Vector3(1f, 1f, 1f);
        _crashHeartTopLeft.transform.gameObject.SetActive(true);
        _crashHeartTopRight.transform.gameObject.SetActive(true);
        _crashHeartDownRight.transform.gameObject.SetActive(true);
        _crashHeartDown.transform.gameObject.SetActive(true);
        // Each piece grows to 1.3 over 0.5 s, then shrinks to 0 over 2 s, a total of 2.5 s, while
        // drifting outward over 1 s. At the end it snaps back to its rest position and hides.
        _crashHeartTopLeft.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).OnComplete(() =>
        {
            _crashHeartTopLeft.transform.DOScale(new Vector3(0f, 0f, 0f), 2f).OnComplete(() =>
            {
                _crashHeartTopLeft.transform.localPosition = StartPositionCrashTopLeft;
                _crashHeartTopLeft.SetActive(false);
            });
        });
        // Top-left drifts 20 units left.
        _crashHeartTopLeft.transform.DOLocalMoveX(StartPositionCrashTopLeft.x - 20f, 1f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.CrashHeart, 1f);
        _crashHeartDown.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).OnComplete(() =>
        {
            _crashHeartDown.transform.DOScale(new Vector3(0f, 0f, 0f), 2f).OnComplete(() =>
            {
                _crashHeartDown.transform.localPosition = StartPositionCrashDown;
                _crashHeartDown.SetActive(false);
            });
        });
        // The bottom piece drifts 25 units down.
        _crashHeartDown.transform.DOLocalMoveY(StartPositionCrashDown.y - 25f, 1f);

        _crashHeartTopRight.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).OnComplete(() =>
        {
            _crashHeartTopRight.transform.DOScale(new Vector3(0f, 0f, 0f), 2f).OnComplete(() =>
            {
                _crashHeartTopRight.transform.localPosition = StartPositionCrashTopRight;
                _crashHeartTopRight.SetActive(false);
            });
        });
        // Top-right drifts 20 units right and 20 units up.
        _crashHeartTopRight.transform.DOLocalMove(new Vector3 (StartPositionCrashTopRight.x+20f, StartPositionCrashTopRight.y+20f, StartPositionCrashTopRight.z), 1f);

        // Only this piece's final callback restores the glow and heart icon and hides the crash
        // block. If a later Crash kills this tween, that Crash's own DownRight chain does the
        // restoring instead.
        _crashHeartDownRight.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).OnComplete(() =>
        {
            _crashHeartDownRight.transform.DOScale(new Vector3(0f, 0f, 0f), 2f).OnComplete(() =>
            {
                _crashHeartDownRight.SetActive(false);
                _imageHeartBlur.enabled = true;
                _imageHeartBlur.transform.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                // The glow pops from 0 to full size in 0.25 s. The icon grows 0 → 1 in 0.25 s,
                // then pulses to 1.2 and back over 0.6 s.
                _imageHeartBlur.transform.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
                _iconHeart.SetActive(true);
                _iconHeart.transform.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
                _iconHeart.transform.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f)
                    .OnComplete(() =>
                    {
                        _iconHeart.transform.gameObject.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f).OnComplete(() =>
                        {
                            _iconHeart.transform.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
                        });
                    });
                _crashHeartDownRight.transform.localPosition = StartPositionCrashDownRightt;
                _crashHeartBlock.SetActive(false);
            });
        });
        // Bottom-right drifts 25 units right and 15 units down.
        _crashHeartDownRight.transform.DOLocalMove(new Vector3(StartPositionCrashDownRightt.x + 25f, StartPositionCrashDownRightt.y - 15f, StartPositionCrashDownRightt.z), 1f);


    }

    private IEnumerator BlurAlphaMax()
    {
        // Raises the glow alpha by 0.05 every 0.2 s, four times, for +0.2 in total. It then hands
        // off to BlurAlphaMin, which undoes it, so the two alternate for as long as they run.
        float steps =0;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            _imageHeartBlur.transform.GetComponent<CanvasGroup>().alpha += 0.05f;
            steps = steps + 1;
            // Steps rises by exactly 1 each time, so the float comparison with 4 is exact.
            if (steps == 4)
            {
                // Stops itself through its handle before starting the other half, so only one
                // direction runs at a time.
                StopCoroutine(MaxBlurAlphaCoroutine);
                MinBlurAlphaCoroutine= StartCoroutine(BlurAlphaMin());
            }
        }
    }

    private IEnumerator BlurAlphaMin()
    {
        // Mirror of BlurAlphaMax: lowers the alpha by 0.05 four times, then restarts BlurAlphaMax.
        float steps = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            _imageHeartBlur.transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            steps = steps + 1;
            if (steps == 4)
            {
                StopCoroutine(MinBlurAlphaCoroutine);
                MaxBlurAlphaCoroutine = StartCoroutine(BlurAlphaMax());
            }
        }
    }

    public void AddCountCoins(int count)
    {
        // The running total, not the increment, is passed to StarController, and the text then
        // shows the same total.
        CountCurrentCoins = CountCurrentCoins + count;
        StarController.Instance.EditFillAmounitCoins(CountCurrentCoins);
        _textCurrentCountCoins.text = CountCurrentCoins.ToString();
    }

    public void  CheckState()
    {
        // The verdict is delayed by 2 s inside CheckStateCoins.
        StartCoroutine(CheckStateCoins());
    }

    private IEnumerator CheckStateCoins()
    {
         
        yield return new WaitForSeconds(2);

        // The win check comes before the strike limit, so reaching the coin goal on the last
        // allowed strike wins. For example, 10/10 coins with 5/5 strikes completes the level.
        if (CountCurrentCoins >= CountAllCoins)
        {
            StarController.Instance.CheckTrueStar();
            _trickCoinsController.DeactiveSectors();
            _gameController.TrickLevelComplete(); 
        }
        else if (CountCurrentStrike >= CountAllStrike)
        {
            // Failing needs the coin goal unmet and the strikes used up. Otherwise play continues
            // with the sectors reset.
            WhiteBallController.Instance.FaildCoinsLevel();
            _gameController.TrickLevelFaild();
        }
        else
        {
            WhiteBallController.Instance.ContinueGameTrickModeCoins();
            _trickCoinsController.ResetColorSector();
        }
    }


    public void ChangeUICamera(eTypeCamera cameraType)
    {

            // Points this object's Canvas at the matching camera. Any value not listed leaves the
            // current camera in place. A Canvas must be on this same object.
            switch (cameraType)
            {
                case eTypeCamera.camera2D:
                    transform.GetComponent<Canvas>().worldCamera = _camera2D;
                    break;

                case eTypeCamera.cameraGeneralLeft:
                    transform.GetComponent<Canvas>().worldCamera = _cameraGeneralLeft;
                    break;

                case eTypeCamera.cameraGeneralRight:
                    transform.GetComponent<Canvas>().worldCamera = _cameraGeneralRight;
                    break;

                case eTypeCamera.cameraInCue:
                    transform.GetComponent<Canvas>().worldCamera = _cameraInCue;
                    break;

                case eTypeCamera.cameraPot_UpLeft:
                    transform.GetComponent<Canvas>().worldCamera = _cameraPot_UpLeft;
                    break;

                case eTypeCamera.cameraPot_UpCenter:
                    transform.GetComponent<Canvas>().worldCamera = _cameraPot_UpCenter;
                    break;

                case eTypeCamera.cameraPot_UpRight:
                    transform.GetComponent<Canvas>().worldCamera = _cameraPot_UpRight;
                    break;

                case eTypeCamera.cameraPot_DownLeft:
                    transform.GetComponent<Canvas>().worldCamera = _cameraPot_DownLeft;
                    break;

                case eTypeCamera.cameraPot_DownCenter:
                    transform.GetComponent<Canvas>().worldCamera = _cameraPot_DownCenter;
                    break;

                case eTypeCamera.cameraPot_DownRight:
                    transform.GetComponent<Canvas>().worldCamera = _cameraPot_DownRight;
                    break;
            }
   
    }

}
