/*
 * Shows the win window after a trick-shot level, works out how many stars the run earned, stores
 * them and unlocks the next level. OnEnable resets every visual, reads the level's stored star
 * count and result from the database into _countStar and _currentResult, and fades the backdrop in
 * over 2 s. When the fade ends, CheckStars asks CheckResult for a star count, which it works out
 * from the level's target type and shared Constance values, and compares it with the stored record
 * to decide what to save through ProfilePlayer. EffectStar then animates the stars, starts the ray
 * rotation and the trick-shot, combo and amazing badges, and unlocks the Next button. Every exit
 * button fades the same Image to transparent, deactivates the window and sends both
 * WindowControllerTrickShot and GameController back to the menu.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The GameObject must carry an Image, because every fade in and out reads it with
/// GetComponent&lt;Image&gt;() and tweens its colour.
/// </summary>
public class ViewTrickLevelWin : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned objects that this class only ever hides, each time the window opens.
    /// </summary>
    public List<GameObject> TableMasks; 
    
    [SerializeField] private GameObject _effectStar_1;
    [SerializeField] private GameObject _effectStar_2;
    [SerializeField] private GameObject _effectStar_3;
    [SerializeField] private Image _bgWindow;
    [SerializeField] private Image _imageStarOne;
    [SerializeField] private Image _imageStarTwo;
    [SerializeField] private Image _imageStarThree;
    [SerializeField] private Text _textNameLevel;
    [SerializeField] private Button _buttonNextLevel;
    [SerializeField] private Button _buttonResturtLevel;
    [SerializeField] private GameController _gameController;

    [SerializeField] private GameObject _trickShot;
    [SerializeField] private GameObject _combo;
    [SerializeField] private GameObject _amazing;
    [SerializeField] private GameObject _container;
    [SerializeField] private GameObject _luch;
    [SerializeField] private GameObject _tableMask;
    [SerializeField] private GameObject _table;

    [SerializeField] private GameObject _bottomButtonsPanel;

    [SerializeField] private GameObject _maskFirst;
    [SerializeField] private GameObject _maskLast;

    [SerializeField] private Button _buttonNextLast;

    [SerializeField] private UnityAds _unityAds;
    // Start is called before the first frame update

    void Start()
    {
        // Start runs once per component lifetime while OnEnable runs on every showing, so the
        // listeners are registered here and are not added again when the window reopens.
        _buttonNextLevel.onClick.AddListener(NextLevel);
        _buttonResturtLevel.onClick.AddListener(Resturt);
        _buttonNextLast.onClick.AddListener(ClickButtonNextLast);
    }
    private bool PlayerWatchVideo { get; set; }
    /// <summary>
    /// _countStar and _currentResult hold the stored record for the current level; they are filled
    /// by GetInFormationAboutLevel and keep their previous values if the query returns no row. A
    /// non-zero _currentResult selects _maskLast instead of _maskFirst.
    /// </summary>
    private int _countStar;
    private int _currentResult;
    public LevelProfile _currentLevel;

    void OnEnable()
    {
        // All table masks, the star effects and the masks start hidden, so nothing from a previous
        // showing of the window stays visible.
        foreach (var table in TableMasks)
        {
            table.SetActive(false);
        }
        _tableMask.SetActive(false);
        Constance.WhereNewLevel = "Game";
        PlayerWatchVideo = false;
        _effectStar_1.SetActive(false);
        _effectStar_2.SetActive(false);
        _effectStar_3.SetActive(false);
        _bgWindow.gameObject.SetActive(true);
        // This load runs before the mask choice below, because that choice reads _currentResult.
        GetInFormationAboutLevel(Constance.CurrentLevelTrick);

        _maskFirst.SetActive(false);
        _maskLast.SetActive(false);

        // _maskFirst is shown only when the stored result is 0. The final mask choice is made
        // again after the badges have played.
        if (_currentResult == 0)
        {
            _maskFirst.SetActive(true);
        }

        _buttonNextLevel.gameObject.SetActive(true);
        _buttonResturtLevel.gameObject.SetActive(true);
        _bottomButtonsPanel.SetActive(false);

        // The stars start at scale 0 so the DOScale tweens in EffectStar grow them to 1.
        _imageStarOne.gameObject.transform.localScale = new Vector3(0, 0, 0);
        _imageStarTwo.gameObject.transform.localScale = new Vector3(0, 0, 0);
        _imageStarThree.gameObject.transform.localScale = new Vector3(0, 0, 0);

        
        _trickShot.SetActive(false);
        _combo.SetActive(false);
        _amazing.SetActive(false);

        // The number objects of each badge are hidden; ShowCountTrickShot, ShowCountCombo and
        // ShowCountAmazing only switch one on and never switch any off.
        DeactiveCombo();
        DeactiveTrickShot();
        DeactiveAmazing();

        SoundManager.Instance.MinVolumeGlobalFon();
        SoundManager.Instance.PlayTolpaFon(false);


        // Clears leftover coroutines, including the endless RotateLuch, before the new round of
        // animation starts.
        StopAllCoroutines();
        GoogleAnalyticsV3.instance.LogScreen("Window_Level_Win_01.03");
        SoundManager.Instance.PlaySound(SoundManager.Instance.OpenWindowWinLevel, 1);

        // Next stays disabled until EffectStar has finished its star sequence, so it cannot be
        // clicked while the fade-in is still running.
        _buttonNextLevel.interactable = false;
        _textNameLevel.text = "LEVEL " + Constance.CurrentLevelTrick.ToString();

        // The backdrop fades to alpha 212 over 2 s. Scoring and saving happen only in OnComplete,
        // so a fade that is killed (as Resturt does) never reaches CheckStars.
        GetComponent<Image>().DOColor(new Color32(0, 0, 0, 212), 2f).OnComplete(() =>
        {
            CheckStars();
            // When the last open level is still 1, level 2 is unlocked directly and stored with 0
            // stars, apart from the check in OpenNextLevel.
            if (ProfilePlayer.GetLastOpenLevel == 1)
            {
                ProfilePlayer.GetLastOpenLevel = 2;
                ProfilePlayer.UpdateLastOpenLevel();
                ProfilePlayer.UpdateLevelDate(2, 0, true, 0);
            }
        });
    }

    /// <summary>
    /// Both buttons are hidden at once so a second click cannot start NextLevelL again.
    /// </summary>
    void NextLevel()
    {
        _buttonResturtLevel.gameObject.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickPlayLevelButton, 1);
        _buttonNextLevel.gameObject.SetActive(false);
        StartCoroutine(NextLevelL());
    }

    /// <summary>
    /// Waits 0.5 s, then fades the backdrop from its current colour to alpha 0 over 0.9 s before
    /// leaving.
    /// </summary>
    IEnumerator NextLevelL()
    {
        yield return new WaitForSeconds(0.5f);
        ScrollZoomCamera.Instance.CanScroll = false;
        // Constance.Wins is set before the fade begins, so it already holds true when the menu
        // calls run in OnComplete.
        Constance.Wins = true;
        this.gameObject.transform.GetComponent<Image>()
            .DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
            {
                // The window deactivates itself first, then the trick-shot controller and then the
                // game controller return to the menu; CloseWindow and ClickButtonNextLast keep
                // this same order.
                gameObject.SetActive(false);
                

                WindowControllerTrickShot.Instance.BackToMenu();
             
                _gameController.BackToMenu();
            });
    }

    /// <summary>
    /// Restart fades out the same way. The game controller returns to the menu before the
    /// trick-shot controller restarts the level. Both buttons are hidden so a second click cannot
    /// restart twice, and a fade-in still running is killed, so nothing is saved.
    /// </summary>
    void Resturt()
    {
        _buttonResturtLevel.gameObject.SetActive(false);
        _buttonNextLevel.gameObject.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickPlayLevelButton, 1);

        transform.GetComponent<Image>().DOKill();
        transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            _gameController.BackToMenu();
            WindowControllerTrickShot.Instance.ResturtLevel();
        });
    }

    /// <summary>
    /// Opens a DataService on Constance.NameDataBase and queries by Constance.CurrentLevelTrick.
    /// </summary>
    void GetInFormationAboutLevel(int NumberLevel)
    {
        var db = new DataService(Constance.NameDataBase);

        IEnumerable<LevelsModel> levels = db.GetLevel(Constance.CurrentLevelTrick);

        // If several rows come back, the last one wins. If none come back, both fields keep what
        // they held before.
        foreach (var lvl in levels)
        {
            _countStar = lvl.countStar;
            _currentResult = lvl.currentResult;
        }
    }
    
    /// <summary>
    /// Maps the run to 0–3 stars according to the target type of TrickUIController's current level.
    /// Each branch returns as soon as a band matches. For BallTime a higher
    /// Constance.ResultWinsLevel earns more stars; for CoinsStrike and BallStrike a lower
    /// CountCurrentStrike does.
    /// </summary>
    int CheckResult()
    {
        int result = 0;
        // если тип Balltime
        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
        {
            // BallTime bands are derived from CountTime. For CountTime 130: threeStarMin 90,
            // twoStarMin 60, oneStarMin 20. Results in (0,20) give 0, [20,60) give 1,
            // [60,90) give 2 and [90,130) give 3, so a higher ResultWinsLevel earns more stars.
            var threeStarMin = TrickUIController.Instance._currentLevel.CountTime - 40;
            
            // Integer division truncates. For CountTime 100, threeStarMin is 60, twoStarMin is 40
            // and oneStarMin is 13 (40/3).
            var twoStarMin = threeStarMin * 2 / 3;
            
            var oneStarMin = twoStarMin / 3;
            if (Constance.ResultWinsLevel > 0 & Constance.ResultWinsLevel < oneStarMin)
            {
                result = 0;
                return result;
            }
            if (Constance.ResultWinsLevel >= oneStarMin & Constance.ResultWinsLevel < twoStarMin)
            {
                result = 1;
                return result;
            }
           
            if (Constance.ResultWinsLevel >= twoStarMin & Constance.ResultWinsLevel < threeStarMin)
            {
                result = 2;
                return result;
            }
            // A result at or above CountTime, or one that is not above 0, matches no band and
            // falls through to the final return of 0.
            if (Constance.ResultWinsLevel >= threeStarMin & Constance.ResultWinsLevel < TrickUIController.Instance._currentLevel.CountTime)
            {
                result = 3;
                return result;
            }
        }
        // если тип Coin

           if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
        {
         
            // Both counts are read from GameSceneUIController at the moment of scoring.
            var allStrike = GameSceneUIController.Instance.CountAllStrike;
            var currentStrike = GameSceneUIController.Instance.CountCurrentStrike;
            
            // With allStrike 10, a currentStrike of 7 or less gives 3 stars, 8 or 9 gives 2, and
            // 10 or more gives 1.
            if (currentStrike <= allStrike-3)
            {
                result = 3;
                return result;
            }
            var threeStarLimit = allStrike - 3;
            var twoStarLimit = allStrike - 1;
            if (currentStrike  > threeStarLimit & currentStrike <= twoStarLimit)
            {
                result = 2;
                return result;
            }

            // oneStarLimit equals twoStarLimit, so every count that passed the two checks above is
            // greater than it and gets 1 star here.
            var oneStarLimit = allStrike - 1;
            if (currentStrike > oneStarLimit)
            {
                result = 1;
                return result;
            }
            result = 0;
            return result;
        }
            // если тип восьмерки
           
           if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
           {
               var allStrike = GameSceneUIController.Instance.CountAllStrike;
               var currentStrike = GameSceneUIController.Instance.CountCurrentStrike;
            
               // Mathf.Abs keeps each limit non-negative when allStrike is below 3. With allStrike
               // 2, both limits become 1: a count up to 1 gives 3 stars and anything higher gives
               // 1.
               if (currentStrike <= Mathf.Abs(allStrike-3))
               {
                   result = 3;
                   return result;
               }
               var threeStarLimit = Mathf.Abs(allStrike - 3);
               var twoStarLimit = Mathf.Abs(allStrike - 1);
               if (currentStrike  > threeStarLimit & currentStrike <= twoStarLimit)
               {
                   result = 2;
                   return result;
               }
               var oneStarLimit = Mathf.Abs(allStrike - 1);
               if (currentStrike > oneStarLimit)
               {
                   result = 1;
                   return result;
               }
               result = 0;
               return result;
        }
           
        
        // Reached for any other target type, and for a BallTime result that fits no band.
        return result;
    }
    
    /// <summary>
    /// Decides what to show and what to save by comparing the new star count with the stored
    /// _countStar. Cases 1, 2 and 3 run identical code. A stored record is overwritten only by a
    /// strictly higher star count.
    /// </summary>
    void CheckStars()
    {
        // Reloads the stored record at the end of the fade, so the comparison uses the database
        // row as it is at that moment.
        GetInFormationAboutLevel(Constance.CurrentLevelTrick);
         var result = CheckResult();
            switch (result)
            {
                case 0:
                   // A 0-star run on a level that already has stars shows the stored count, saves
                   // nothing and does not call OpenNextLevel. Only a level with no stars yet is
                   // saved with 0 stars and has its next level unlocked.
                   if (_countStar != 0)
                    {
                        ShowStars(_countStar);
                    } else
                    {
                        ShowStars(result);
                        ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true, Constance.ResultWinsLevel);
                        OpenNextLevel();
                       
                    }
                    break;
                case 1:
                    // Any run with 1–3 stars calls OpenNextLevel, whether or not it beats the
                    // stored record.
                    if (_countStar != 0)
                    {
                        if (result > _countStar)
                        {
                            ShowStars(result);
                            OpenNextLevel();
                            // The saved result is whichever of the new and stored results is
                            // lower. With stored result 50, a new 3-star run scoring 40 saves 40,
                            // and one scoring 70 keeps 50.
                            if (Constance.ResultWinsLevel < _currentResult)
                            {
                                ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true,
                                    Constance.ResultWinsLevel);
                            } else
                            {
                                ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true,
                                    _currentResult);
                            }
                        } else
                        {
                            // An equal or lower star count shows the new count but leaves the
                            // stored record unchanged.
                            ShowStars(result);
                            OpenNextLevel();
                        }
                    } else
                    {
                        ShowStars(result);
                        ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true, Constance.ResultWinsLevel);
                        OpenNextLevel();
                    }
                    break;
                case 2:
                    if (_countStar != 0)
                    {
                        if (result > _countStar)
                        {
                            ShowStars(result);
                            OpenNextLevel();
                            if (Constance.ResultWinsLevel < _currentResult)
                            {
                                ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true,
                                    Constance.ResultWinsLevel);
                            } else
                            {
                                ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true,
                                    _currentResult);
                            }
                        } else
                        {
                            ShowStars(result);
                            OpenNextLevel();
                        }
                    } else
                    {
                        ShowStars(result);
                        ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true, Constance.ResultWinsLevel);
                        OpenNextLevel();
                    }
                    break;
                case 3:
                    if (_countStar != 0)
                    {
                        if (result > _countStar)
                        {
                            ShowStars(result);
                            OpenNextLevel();
                            if (Constance.ResultWinsLevel < _currentResult)
                            {
                                ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true,
                                    Constance.ResultWinsLevel);
                            } else
                            {
                                ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true,
                                    _currentResult);
                            }
                        } else
                        {
                            ShowStars(result);
                            OpenNextLevel();
                        }
                    } else
                    {
                        ShowStars(result);
                        ProfilePlayer.UpdateLevelDate(Constance.CurrentLevelTrick, result, true, Constance.ResultWinsLevel);
                        OpenNextLevel();
                    }
                    break;
            }
    }
    
    /// <summary>
    /// Starts the animation as a coroutine, so CheckStars returns at once.
    /// </summary>
    void ShowStars(int count)
    {
        StartCoroutine(EffectStar(count));
    }

    /// <summary>
    /// Each branch waits about as long as its chained 0.9 s scale tweens take, then starts the ray
    /// rotation and the badges and enables Next. A count outside 1–3, which includes 0, takes the
    /// last branch and does all of this without any delay.
    /// </summary>
    IEnumerator EffectStar(int count)
    {
        // Waits one frame before the first star appears.
        yield return null;

        float TimeScaleUp = 0.9f;
        float MaxScale = 1f;
        if (count == 1)
        {
            _imageStarOne.gameObject.SetActive(true);
            _imageStarTwo.gameObject.SetActive(false);
            _imageStarThree.gameObject.SetActive(false);

            SoundManager.Instance.PlaySound(SoundManager.Instance.SoundStarOne, 1);
            _effectStar_1.SetActive(true);
            _imageStarOne.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), TimeScaleUp);


            // One star takes 0.9 s to scale up; the 1.5 s wait leaves a pause after it.
            yield return new WaitForSeconds(1.5f);
            StartCoroutine(RotateLuch());
            CheckComboAmazingTrickShot();
            _buttonNextLevel.interactable = true;
        }
        else if (count == 2)
        {
            _imageStarOne.gameObject.SetActive(true);
            _imageStarTwo.gameObject.SetActive(true);
            _imageStarThree.gameObject.SetActive(false);

            SoundManager.Instance.PlaySound(SoundManager.Instance.SoundStarOne, 1);
            _effectStar_1.SetActive(true);

            // Each following star starts in the OnComplete of the previous one, so the stars
            // appear one after another rather than together.
            _imageStarOne.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), TimeScaleUp).OnComplete(() =>
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.SoundStarTwo, 1);
                _effectStar_2.SetActive(true);

                _imageStarTwo.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), TimeScaleUp).OnComplete(() =>
                {
                });
            });


            yield return new WaitForSeconds(2.5f);
            StartCoroutine(RotateLuch());
            CheckComboAmazingTrickShot();
            _buttonNextLevel.interactable = true;
        }
        else if (count == 3)
        {
            _imageStarOne.gameObject.SetActive(true);
            _imageStarTwo.gameObject.SetActive(true);
            _imageStarThree.gameObject.SetActive(true);

            SoundManager.Instance.PlaySound(SoundManager.Instance.SoundStarOne, 1);
            _effectStar_1.SetActive(true);

            _imageStarOne.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), TimeScaleUp).OnComplete(() =>
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.SoundStarTwo, 1);
                _effectStar_2.SetActive(true);

                _imageStarTwo.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), TimeScaleUp).OnComplete(() =>
                {
                    SoundManager.Instance.PlaySound(SoundManager.Instance.SoundStarThree, 1);
                    _effectStar_3.SetActive(true);

                    _imageStarThree.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), TimeScaleUp)
                        .OnComplete(() =>
                        {
                        });
                });
            });

            // Three chained tweens take 2.7 s, so the 4 s wait covers them with a short pause.
            yield return new WaitForSeconds(4f);
            StartCoroutine(RotateLuch());
            CheckComboAmazingTrickShot();
            _buttonNextLevel.interactable = true;

            // Only the 3-star branch switches the star effects off again, 3 s after Next is
            // enabled; with 1 or 2 stars they stay on.
            yield return new WaitForSeconds(3f);
            _effectStar_1.SetActive(false);
            _effectStar_2.SetActive(false);
            _effectStar_3.SetActive(false);
            yield break;
        }
        else
        {
            // No star is shown. The masks are set straight away, and ShowTrickStrike sets them
            // again later.
            StartCoroutine(RotateLuch());
            _imageStarOne.gameObject.SetActive(false);
            _imageStarTwo.gameObject.SetActive(false);
            _imageStarThree.gameObject.SetActive(false);
            CheckComboAmazingTrickShot();
            _buttonNextLevel.interactable = true;
            if (_currentResult != 0)
            {
                _maskFirst.SetActive(false);
                _maskLast.SetActive(true);
            }
            else
            {
                _maskFirst.SetActive(true);
                _maskLast.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Unlocks the next level only when the current level is the last one unlocked. On level 5 with
    /// last open level 5, level 6 is opened and stored with 0 stars; if the last open level is
    /// already 7, nothing happens.
    /// </summary>
    void OpenNextLevel()
    {
        int nextLevelNumber = Constance.CurrentLevelTrick + 1;
        if (ProfilePlayer.GetLastOpenLevel == nextLevelNumber - 1)
        {
            ProfilePlayer.GetLastOpenLevel = nextLevelNumber;
            ProfilePlayer.UpdateLastOpenLevel();
            ProfilePlayer.UpdateLevelDate(nextLevelNumber, 0, true, 0);
        }
    }

    /// <summary>
    /// Turns the ray 1 degree every 0.2 s, which is 5 degrees per second and a full turn in 72 s.
    /// The loop never exits on its own; StopAllCoroutines in OnEnable or deactivating the object
    /// ends it.
    /// </summary>
    IEnumerator RotateLuch()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            _luch.transform.Rotate(0,0,1);
        }
    }

    void CheckComboAmazingTrickShot()
    {
        StartCoroutine(ShowTrickStrike());
    }
    
    /// <summary>
    /// Shows the badges one after another, in the order trick shot, combo, amazing. Each badge with
    /// a positive shared Constance count waits 1 s, scales from 0 to 1 over 0.5 s and then shows
    /// its count. The masks and the bottom button panel come last.
    /// </summary>
    IEnumerator ShowTrickStrike()
    {
        if (Constance.ResultTrickShot > 0 | Constance.ResultCombo > 0 | Constance.ResultAmazing > 0)
        {
            if (Constance.ResultTrickShot > 0)
            {
                
                // The waits add up. With all three counts positive, the badges start at 1, 2 and 3
                // s, and the bottom panel appears at 3.5 s.
                yield return new WaitForSeconds(1f);
                _trickShot.SetActive(true);
                _trickShot.transform.localScale = new Vector3(0, 0, 0);
                _trickShot.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
                {
                    ShowCountTrickShot(Constance.ResultTrickShot);
                });
            }
            else
            {
                _trickShot.gameObject.SetActive(false);
            }

            if (Constance.ResultCombo > 0)
            {
                yield return new WaitForSeconds(1f);
                _combo.SetActive(true);
                _combo.transform.localScale = new Vector3(0, 0, 0);
                _combo.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
                {
                    ShowCountCombo(Constance.ResultCombo);
                });
            }
            else
            {
                _combo.gameObject.SetActive(false);
            }

            if (Constance.ResultAmazing > 0)
            {
                yield return new WaitForSeconds(1f);
                _amazing.SetActive(true);
                _amazing.transform.localScale = new Vector3(0, 0, 0);
                _amazing.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
                {
                    ShowCountAmazing(Constance.ResultAmazing);
                });
            }
            else
            {
                _amazing.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no badges to show, the masks are set after 0.5 s, and the panel follows 0.5 s
            // after that, 1 s in all.
            yield return new WaitForSeconds(0.5f);

            if (_currentResult != 0)
            {
                _maskFirst.SetActive(false);
                _maskLast.SetActive(true);
            }
            else
            {
                _maskFirst.SetActive(true);
                _maskLast.SetActive(false);
            }
            
        }


        // This mask choice runs on both paths, so the final state depends only on whether the
        // stored result is 0.
        yield return new WaitForSeconds(0.5f);
        if (_currentResult != 0)
        {
            _maskFirst.SetActive(false);
            _maskLast.SetActive(true);
        }
        else
        {
            _maskFirst.SetActive(true);
            _maskLast.SetActive(false);
        }
        // The bottom panel is hidden in OnEnable and is shown only here, once all badges have been
        // started.
        _bottomButtonsPanel.SetActive(true);
    }
    /// <summary>
    /// Counts 2 to 12 light up list element count−2, so ListCountAmazing needs at least 11 entries.
    /// A count of 1 or anything outside 1–12 shows nothing. StartScale and FinalScale are equal, so the
    /// tween keeps the scale at 1.
    /// </summary>
    void ShowCountAmazing(int count)
    {
               Vector3 StartScale = new Vector3(1, 1, 1);
               Vector3 FinalScale = new Vector3(1, 1, 1);
        
               float TimeScaleDown = 1.5f;
        
        
        if (count >= 1 && count <= 12)
        {
            switch (count)
            {
                case 1:
                    break;
                case 2:
                    ListCountAmazing[0].SetActive(true);
                    ListCountAmazing[0].transform.localScale = StartScale;
                    ListCountAmazing[0].transform.DOScale(FinalScale, TimeScaleDown);

                    break;
                case 3:
                    ListCountAmazing[1].SetActive(true);
                    ListCountAmazing[1].transform.localScale = StartScale;
                    ListCountAmazing[1].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 4:
                    ListCountAmazing[2].SetActive(true);
                    ListCountAmazing[2].transform.localScale = StartScale;
                    ListCountAmazing[2].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 5:
                    ListCountAmazing[3].SetActive(true);
                    ListCountAmazing[3].transform.localScale = StartScale;
                    ListCountAmazing[3].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 6:
                    ListCountAmazing[4].SetActive(true);
                    ListCountAmazing[4].transform.localScale = StartScale;
                    ListCountAmazing[4].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 7:
                    ListCountAmazing[5].SetActive(true);
                    ListCountAmazing[5].transform.localScale = StartScale;
                    ListCountAmazing[5].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 8:
                    ListCountAmazing[6].SetActive(true);
                    ListCountAmazing[6].transform.localScale = StartScale;
                    ListCountAmazing[6].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 9:
                    ListCountAmazing[7].SetActive(true);
                    ListCountAmazing[7].transform.localScale = StartScale;
                    ListCountAmazing[7].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 10:
                    ListCountAmazing[8].SetActive(true);
                    ListCountAmazing[8].transform.localScale = StartScale;
                    ListCountAmazing[8].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 11:
                    ListCountAmazing[9].SetActive(true);
                    ListCountAmazing[9].transform.localScale = StartScale;
                    ListCountAmazing[9].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
                case 12:
                    ListCountAmazing[10].SetActive(true);
                    ListCountAmazing[10].transform.localScale = StartScale;
                    ListCountAmazing[10].transform.DOScale(FinalScale, TimeScaleDown);
                    break;
            }
        }
    }
    /// <summary>
    /// Uses the same count-to-index mapping as the amazing display, but on ListCountTrickShot. For
    /// example, a count of 5 lights element 3, and a count of 1 or above 12 lights nothing.
    /// </summary>
    void ShowCountTrickShot(int count)
    {
               Vector3 StartScale = new Vector3(1, 1, 1);
               Vector3 FinalScale = new Vector3(1, 1, 1);
        
               float TimeScaleDown = 1.5f;
        
        
        
                if (count >= 1 && count <= 12)
                {
                    switch (count)
                    {
                        case 1:
                            break;
                        case 2:
                            ListCountTrickShot[0].SetActive(true);
                            ListCountTrickShot[0].transform.localScale = StartScale;
                            ListCountTrickShot[0].transform.DOScale(FinalScale, TimeScaleDown);

                            break;
                        case 3:
                            ListCountTrickShot[1].SetActive(true);
                            ListCountTrickShot[1].transform.localScale = StartScale;
                            ListCountTrickShot[1].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 4:
                            ListCountTrickShot[2].SetActive(true);
                            ListCountTrickShot[2].transform.localScale = StartScale;
                            ListCountTrickShot[2].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 5:
                            ListCountTrickShot[3].SetActive(true);
                            ListCountTrickShot[3].transform.localScale = StartScale;
                            ListCountTrickShot[3].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 6:
                            ListCountTrickShot[4].SetActive(true);
                            ListCountTrickShot[4].transform.localScale = StartScale;
                            ListCountTrickShot[4].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 7:
                            ListCountTrickShot[5].SetActive(true);
                            ListCountTrickShot[5].transform.localScale = StartScale;
                            ListCountTrickShot[5].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 8:
                            ListCountTrickShot[6].SetActive(true);
                            ListCountTrickShot[6].transform.localScale = StartScale;
                            ListCountTrickShot[6].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 9:
                            ListCountTrickShot[7].SetActive(true);
                            ListCountTrickShot[7].transform.localScale = StartScale;
                            ListCountTrickShot[7].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 10:
                            ListCountTrickShot[8].SetActive(true);
                            ListCountTrickShot[8].transform.localScale = StartScale;
                            ListCountTrickShot[8].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 11:
                            ListCountTrickShot[9].SetActive(true);
                            ListCountTrickShot[9].transform.localScale = StartScale;
                            ListCountTrickShot[9].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 12:
                            ListCountTrickShot[10].SetActive(true);
                            ListCountTrickShot[10].transform.localScale = StartScale;
                            ListCountTrickShot[10].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                    }
                }
    }
    /// <summary>
    /// Uses the same mapping on ListCountCombo. A count of 12 lights element 10, so the list needs
    /// at least 11 entries for the highest count.
    /// </summary>
    void ShowCountCombo( int count)
    {
                Vector3 StartScale = new Vector3(1, 1, 1);
                Vector3 FinalScale = new Vector3(1, 1, 1);

                float TimeScaleDown = 1.5f;

                if (count >= 1 && count <= 12)
                {
                    switch (count)
                    {
                        case 1:
                            break;
                        case 2:
                            ListCountCombo[0].SetActive(true);
                            ListCountCombo[0].transform.localScale = StartScale;
                            ListCountCombo[0].transform.DOScale(FinalScale, TimeScaleDown);

                            break;
                        case 3:
                            ListCountCombo[1].SetActive(true);
                            ListCountCombo[1].transform.localScale = StartScale;
                            ListCountCombo[1].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 4:
                            ListCountCombo[2].SetActive(true);
                            ListCountCombo[2].transform.localScale = StartScale;
                            ListCountCombo[2].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 5:
                            ListCountCombo[3].SetActive(true);
                            ListCountCombo[3].transform.localScale = StartScale;
                            ListCountCombo[3].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 6:
                            ListCountCombo[4].SetActive(true);
                            ListCountCombo[4].transform.localScale = StartScale;
                            ListCountCombo[4].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 7:
                            ListCountCombo[5].SetActive(true);
                            ListCountCombo[5].transform.localScale = StartScale;
                            ListCountCombo[5].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 8:
                            ListCountCombo[6].SetActive(true);
                            ListCountCombo[6].transform.localScale = StartScale;
                            ListCountCombo[6].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 9:
                            ListCountCombo[7].SetActive(true);
                            ListCountCombo[7].transform.localScale = StartScale;
                            ListCountCombo[7].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 10:
                            ListCountCombo[8].SetActive(true);
                            ListCountCombo[8].transform.localScale = StartScale;
                            ListCountCombo[8].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 11:
                            ListCountCombo[9].SetActive(true);
                            ListCountCombo[9].transform.localScale = StartScale;
                            ListCountCombo[9].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                        case 12:
                            ListCountCombo[10].SetActive(true);
                            ListCountCombo[10].transform.localScale = StartScale;
                            ListCountCombo[10].transform.DOScale(FinalScale, TimeScaleDown);
                            break;
                    }
                }
    }
    
    /// <summary>
    /// These are filled in the Inspector. OnEnable hides every entry through the three Deactive
    /// methods before any count is shown.
    /// </summary>
    public List<GameObject> ListCountCombo;
    public List<GameObject> ListCountTrickShot;
    public List<GameObject> ListCountAmazing;

    /// <summary>
    /// These iterate the whole list, so every entry must be assigned.
    /// </summary>
    public void DeactiveCombo()
    {
        foreach (var item in ListCountCombo)
        {
            item.SetActive(false);
        }
    }
    public void DeactiveTrickShot()
    {
        foreach (var item in ListCountTrickShot)
        {
            item.SetActive(false);
        }
    }
    public void DeactiveAmazing()
    {
        foreach (var item in ListCountAmazing)
        {
            item.SetActive(false);
        }
    }
    
   

    /// <summary>
    /// Only re-activates the background window and changes no other state.
    /// </summary>
    public void ClickButtonContinueinNewLevelPlayer()
    {
        _bgWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves like NextLevelL, but without the 0.5 s delay, and hides only the restart button.
    /// </summary>
    private void ClickButtonNextLast()
    {
        _buttonResturtLevel.gameObject.SetActive(false);
        ScrollZoomCamera.Instance.CanScroll = false;
        Constance.Wins = true;
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickPlayLevelButton, 1);

        transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
        });
    }
    /// <summary>
    /// Performs the same exit as NextLevelL with no delay, no click sound and no button changes,
    /// and can be called from outside the class.
    /// </summary>
    public void CloseWindow()
    {
        ScrollZoomCamera.Instance.CanScroll = false;
        Constance.Wins = true;
        this.gameObject.transform.GetComponent<Image>()
            .DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
            {
                gameObject.SetActive(false);


                WindowControllerTrickShot.Instance.BackToMenu();

                _gameController.BackToMenu();
            });
    }

    /// <summary>
    /// Chooses a base value by 12-level band. Levels 1–12 give 5, 13–24 give 4, 25–48 give 3, 49–72
    /// give 2 and 73–121 give 3; any other level number gives 0. The bands do not overlap, so at
    /// most one if matches.
    /// </summary>
    int GetMnozValue()
    {
        int mnogVictory = 0;
        int NumberLevelTrickShot = TrickUIController.Instance._currentLevel.NumberLevel;
        
        if (NumberLevelTrickShot >= 1 & NumberLevelTrickShot <= 12)
        {
            mnogVictory = 5;
        }
        if (NumberLevelTrickShot >= 13 & NumberLevelTrickShot <= 24)
        {
            mnogVictory = 4;
        }
        if (NumberLevelTrickShot >= 25 & NumberLevelTrickShot <= 36)
        {
            mnogVictory = 3;
        }

        if (NumberLevelTrickShot >= 37 & NumberLevelTrickShot <= 48)
        {
            mnogVictory = 3;
        }
        if (NumberLevelTrickShot >= 49 & NumberLevelTrickShot <= 60)
        {
            mnogVictory = 2;
        }
        if (NumberLevelTrickShot >= 61 & NumberLevelTrickShot <= 72)
        {
            mnogVictory = 2;
        }
        if (NumberLevelTrickShot >= 73 & NumberLevelTrickShot <= 84)
        {
            mnogVictory = 3;
        }
        if (NumberLevelTrickShot >= 85 & NumberLevelTrickShot <= 96)
        {
            mnogVictory = 3;
        }
        if (NumberLevelTrickShot >= 97 & NumberLevelTrickShot <= 108)
        {
            mnogVictory = 3;
        }
        if (NumberLevelTrickShot >= 109 & NumberLevelTrickShot <= 121)
        {
            mnogVictory = 3;
        }
        
        // The base is added to the shared combo, trick-shot and CountAmazing values. Level 30 with
        // combo 2, trick shot 1 and CountAmazing 0 gives 3 + 2 + 1 + 0 = 6.
        return mnogVictory + Constance.ResultCombo + Constance.ResultTrickShot + Constance.CountAmazing;
    }
    /// <summary>
    /// Leaves at once without a fade. Here both menu calls run before the window deactivates
    /// itself, the reverse of the fade-out exits.
    /// </summary>
    void CloseInNewLevel()
    {
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
            gameObject.SetActive(false);
    }

}
