/*
 * Shows a popup for the level currently selected in TrickUIController. It reads that level's stars
 * and saved result from the database, animates the window in, then fills in the level number, the
 * stars and the target or result figures. OnEnable resets every animated element to a hidden or
 * shrunken state, then runs a chain of DOTween callbacks that ends in AllInformation. Both methods
 * call GetInFormationAboutLevel, which refreshes the shared _countStar and _currentResult fields.
 * While the window is open, camera scrolling is off and Constance.SomeWindowWasOpen is set.
 * StartLevel and CloseWindow restore both, shrink the window and deactivate it; the first then
 * starts the level in Trick mode, and the second raises OnShowButtonBackDelegate.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectWindow : MonoBehaviour
{
    [SerializeField]
    Canvas _canvas;
    [SerializeField]
    Button _buttonClose;
    [SerializeField]
    Button _buttonStartLevel;
    [SerializeField]
    Text _textNumberLevel;
    [SerializeField]
    Image _imageStar_1;
    [SerializeField]
    Image _imageTackScreenLevel;

    [SerializeField]
    Image _imageStar_2;
    [SerializeField]
    Image _imageStar_3;
    [SerializeField]
    GameObject _definitionStar;
    [SerializeField]
    GameObject _light;

    [SerializeField]
    GameObject _mainWindow;
    [SerializeField]
    Image _bgWindow;
    [SerializeField]
    Text _textNameSmallBlock;
    [SerializeField]
    GameObject _blockTask;     
    [SerializeField]
    GameObject _blockResult;

    [SerializeField]
    GameObject _blockStrikeAllBalls;
    [SerializeField]
    GameObject _blockBackStrike;
    [SerializeField]
    GameObject _blockCoinsStrike;
    [SerializeField]
    GameObject _blockTimeStrike;
    [SerializeField]
    Text _textCountStrikesThreeStar;
    [SerializeField]
    Text _textCountCoinsThreeStar;
    [SerializeField]
    Text _textCountTimeThreeStar;

    [SerializeField]
    GameObject _blockStrikeAllBallsDone;
    [SerializeField]
    GameObject _blockBackStrikeDone;
    [SerializeField]
    GameObject _blockCoinsStrikeDone;
    [SerializeField]
    GameObject _blockTimeStrikeDone;
    [SerializeField]
    Text _textCountStrikesDone;
    [SerializeField]
    Text _textCountMoneyDone;
    [SerializeField]
    Text _textCountTimeDone;

    /// <summary>
    /// Stars earned on the current level, 0 when there is no saved row. Set by
    /// GetInFormationAboutLevel and read by OnEnable for positioning and by AllInformation for the
    /// star display.
    /// </summary>
    int _countStar;
    /// <summary>
    /// Saved result for the current level. 0 counts as no result and switches AllInformation to the
    /// "Min result:" layout, which shows targets instead of the player's figure.
    /// </summary>
    int _currentResult;

    /// <summary>
    /// Static, so every instance shares the same subscribers. CloseWindow raises it only after the
    /// window shrink and the background fade have both finished.
    /// </summary>
    public static event ShowButtonBackDelegate OnShowButtonBackDelegate;

    /// <summary>
    /// Runs once, after the first OnEnable, so each button gets a single listener however often the
    /// window is reopened.
    /// </summary>
    void Start()
    {
        _buttonClose.onClick.AddListener(CloseWindow);
        _buttonStartLevel.onClick.AddListener(StartLevel);
    }

    void OnEnable()
    {      
        ScrollZoomCamera.Instance.CanScroll = false;
        Constance.SomeWindowWasOpen = true;
        ScrollZoomCamera.Instance.StopMoveCamera();                
        // Loaded here, before the animation, so _countStar is known for the vertical offset below.
        // AllInformation queries again when the text is filled in.
        GetInFormationAboutLevel(TrickUIController.Instance._currentLevel.NumberLevel);

        // A window for a level with stars sits 120 units lower; a level without stars stays
        // centred.
        if(_countStar > 0)
        {        
            _mainWindow.transform.localPosition = new Vector3(0, -120, 0);
        } 
        else 
        {
            _mainWindow.transform.localPosition = new Vector3(0, 0, 0);
        }

		int numberLevel = TrickUIController.Instance._currentLevel.NumberLevel;
		// Levels 10, 110, 119 and 120 all show the ScreenLevels/10 image. Any other level loads
		// the sprite named by its number, e.g. level 57 loads ScreenLevels/57.
		if ((numberLevel == 10) || (numberLevel == 110) || (numberLevel == 119) || (numberLevel == 120)) 
		{
			_imageTackScreenLevel.sprite = Resources.Load<Sprite> ("ScreenLevels/" + 10);
		}
			else
		{
			_imageTackScreenLevel.sprite = Resources.Load<Sprite>("ScreenLevels/" + TrickUIController.Instance._currentLevel.NumberLevel);
		}

        // Puts every animated element back to its starting state: empty title, half-size window,
        // transparent background, start button and info blocks at zero scale, star badge and light
        // hidden, all target blocks off. Without this, reopening the window would start from the
        // last shown level's state.
        _textNumberLevel.text = string.Empty;
        _mainWindow.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        _bgWindow.color = new Color32(0, 0, 0, 0);
        _buttonStartLevel.gameObject.transform.localScale = new Vector3(0, 0, 0);

        _blockTask.transform.localScale = new Vector3(0, 0, 0);
        _blockResult.transform.localScale = new Vector3(0, 0, 0);

        _definitionStar.SetActive(false);
        _light.SetActive(false);

        DeactiveAllBloclk();

        SoundManager.Instance.PlaySound(SoundManager.Instance.ShowWindow);
        // The chain pops the window to 1.1 in 0.15 s and settles it to 1 in 0.3 s. It then fades
        // the background in to alpha 119 over 0.5 s, fills in the data, grows the blocks over 0.4
        // s and pops the start button to 1.2, then back to 1. The data appears about 0.45 s after
        // opening.
        _mainWindow.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f).OnComplete(() =>
        {
            _mainWindow.transform.DOScale(new Vector3(1, 1, 1), 0.3f).OnComplete(() =>
            {
                _bgWindow.DOColor(new Color32(0, 0, 0, 119), 0.5f);

                AllInformation();

                _blockTask.transform.DOScale(new Vector3(1, 1, 1), 0.4f);
                _blockResult.transform.DOScale(new Vector3(1, 1, 1), 0.4f);

                _buttonStartLevel.gameObject.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.45f).OnComplete(() =>
                {
                    _buttonStartLevel.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.3f).OnComplete(() =>
                    {
                    });
                });
            });
        });
        // Set at once rather than at the end of the chain; CloseWindow restores "Default".
        _canvas.sortingLayerName = "Map";
    }

    /// <summary>
    /// Called from the OnEnable animation chain once the window has settled at full size.
    /// </summary>
    void AllInformation()
    {
        _textNumberLevel.text = "Level " + TrickUIController.Instance._currentLevel.NumberLevel;
        // Re-reads stars and result, so the display matches the database at the moment it is
        // shown.
        GetInFormationAboutLevel(TrickUIController.Instance._currentLevel.NumberLevel);

        // Each star grows to MaxScale in SpeedScaleUp seconds and shrinks back in SpeedScaleDown.
        // One star takes 0.3 s, and three stars in sequence take 0.9 s.
        float SpeedScaleUp = 0.2f;
        float SpeedScaleDown = 0.1f;
        float MaxScale = 1.2f;

        if (_countStar > 0)
        {
            _definitionStar.SetActive(true);
            _definitionStar.transform.localScale = new Vector3(0, 0, 0);

            // The light appears only after the badge reaches full size.
            _definitionStar.transform.DOScale(new Vector3(1, 1, 1), 0.3f).OnComplete(() =>
            {
                _light.SetActive(true);
            });
        }

        // Shows exactly _countStar stars, and each star starts its pop only after the previous one
        // has settled. Any count outside 1 to 3 hides all three.
        if (_countStar == 1)
        {
            _imageStar_1.gameObject.SetActive(true);
            _imageStar_2.gameObject.SetActive(false);
            _imageStar_3.gameObject.SetActive(false);

            _imageStar_1.gameObject.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), SpeedScaleUp).OnComplete(() =>
            {
                // With one star the sound plays after the scale-up; with two or three stars it
                // plays at the start of the chain.
                SoundManager.Instance.PlaySound(SoundManager.Instance.DriblingStar_1);
                _imageStar_1.gameObject.transform.DOScale(new Vector3(1, 1, 1), SpeedScaleDown).OnComplete(() =>
                {
                });
            });
        }
        else if (_countStar == 2)
        {
            _imageStar_1.gameObject.SetActive(true);
            _imageStar_2.gameObject.SetActive(true);
            _imageStar_3.gameObject.SetActive(false);

            SoundManager.Instance.PlaySound(SoundManager.Instance.DriblingStar_2);
            _imageStar_1.gameObject.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), SpeedScaleUp).OnComplete(() =>
            {
                _imageStar_1.gameObject.transform.DOScale(new Vector3(1, 1, 1), SpeedScaleDown).OnComplete(() =>
                {
                    _imageStar_2.gameObject.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), SpeedScaleUp).OnComplete(() =>
                    {
                        _imageStar_2.gameObject.transform.DOScale(new Vector3(1, 1, 1), SpeedScaleDown).OnComplete(() =>
                        {
                        });
                    });
                });
            });
        }
        else if (_countStar == 3)
        {
            _imageStar_1.gameObject.SetActive(true);
            _imageStar_2.gameObject.SetActive(true);
            _imageStar_3.gameObject.SetActive(true);

            SoundManager.Instance.PlaySound(SoundManager.Instance.DriblingStar_3);
            _imageStar_1.gameObject.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), SpeedScaleUp).OnComplete(() =>
            {
                _imageStar_1.gameObject.transform.DOScale(new Vector3(1, 1, 1), SpeedScaleDown).OnComplete(() =>
                {
                    _imageStar_2.gameObject.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), SpeedScaleUp).OnComplete(() =>
                    {
                        _imageStar_2.gameObject.transform.DOScale(new Vector3(1, 1, 1), SpeedScaleDown).OnComplete(() =>
                        {
                            _imageStar_3.gameObject.transform.DOScale(new Vector3(MaxScale, MaxScale, MaxScale), SpeedScaleUp).OnComplete(() =>
                            {
                                _imageStar_3.gameObject.transform.DOScale(new Vector3(1, 1, 1), SpeedScaleDown).OnComplete(() =>
                                {
                                });
                            });
                        });
                    });
                });
            });
        }
        else
        {
            _imageStar_1.gameObject.SetActive(false);
            _imageStar_2.gameObject.SetActive(false);
            _imageStar_3.gameObject.SetActive(false);
        }

        // With no saved result, the targets are shown. For strikes and coins the second figure is
        // the target plus 3, e.g. CountStrike 5 shows 5 and 8. For time the first figure is
        // CountTime minus 40, e.g. CountTime 100 shows 60 and 100. A target type not listed here
        // leaves every block hidden, because OnEnable turned them all off.
        if (_currentResult == 0)
        {
            _textNameSmallBlock.text = "Min result:";

            if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
            {
                _blockStrikeAllBalls.SetActive(true);
                _blockStrikeAllBallsDone.SetActive(true);

                _textCountStrikesThreeStar.text = TrickUIController.Instance._currentLevel.CountStrike.ToString();
                _textCountStrikesDone.text = (TrickUIController.Instance._currentLevel.CountStrike + 3).ToString();
            }

            else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
            {
                _blockTimeStrike.SetActive(true);
                _blockTimeStrikeDone.SetActive(true);
                _textCountTimeThreeStar.text = (TrickUIController.Instance._currentLevel.CountTime - 40).ToString();
                _textCountTimeDone.text = TrickUIController.Instance._currentLevel.CountTime.ToString();
            }

            else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
            {
                _blockCoinsStrike.SetActive(true);
                _blockCoinsStrikeDone.SetActive(true);
                _textCountCoinsThreeStar.text = TrickUIController.Instance._currentLevel.CountStrike.ToString();
                _textCountMoneyDone.text = (TrickUIController.Instance._currentLevel.CountStrike + 3).ToString();
            }
        }
        else
        {
            // With a saved result, the same three-star targets are shown, but the second figure is
            // the player's own _currentResult.
            _textNameSmallBlock.text = "Level done:";

            if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
            {
                _blockStrikeAllBalls.SetActive(true);
                _blockStrikeAllBallsDone.SetActive(true);
                _textCountStrikesThreeStar.text = TrickUIController.Instance._currentLevel.CountStrike.ToString();
                _textCountStrikesDone.text = _currentResult.ToString();
            }

            else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
            {
                _blockTimeStrike.SetActive(true);
                _blockTimeStrikeDone.SetActive(true);
                _textCountTimeThreeStar.text = (TrickUIController.Instance._currentLevel.CountTime - 40).ToString();
                _textCountTimeDone.text = _currentResult.ToString();
            }

            else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
            {
                _blockCoinsStrike.SetActive(true);
                _blockCoinsStrikeDone.SetActive(true);
                _textCountCoinsThreeStar.text = TrickUIController.Instance._currentLevel.CountStrike.ToString();
                _textCountMoneyDone.text = _currentResult.ToString();
            }
        }
    }

    /// <summary>
    /// The parameter is not used; the level number is read from TrickUIController. If there are
    /// several rows, the last one wins. If there are none, the level has no stars and no result.
    /// </summary>
    void GetInFormationAboutLevel(int NumberLevel)
    {
        // A new DataService is made on every call, which means twice per opening.
        var db = new DataService(Constance.NameDataBase);
        IEnumerable<LevelsModel> levels = db.GetLevel(TrickUIController.Instance._currentLevel.NumberLevel);
        // Reset first so that an empty query cannot leave the previous level's figures in place.
        _countStar = 0;
        _currentResult = 0;
        foreach (var level in levels)
        {
            _countStar = level.countStar;
            _currentResult = level.currentResult;
        }
    }

    /// <summary>
    /// The level starts about 1 s after the click: a 0.5 s background fade, then a 0.5 s window
    /// shrink.
    /// </summary>
    void StartLevel()
    {
        ScrollZoomCamera.Instance.CanScroll = true;
        // The level number, and later the "Trick" mode, are stored before
        // WindowController.StartGameLevel runs.
        Constance.GetCurrentLevelTrick = TrickUIController.Instance._currentLevel.NumberLevel;
        _buttonStartLevel.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.2f);

        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickPlayLevelButton);
        _light.SetActive(false);

        _bgWindow.DOColor(new Color32(255, 255, 255, 0), 0.5f).OnComplete(() =>
        {

            _mainWindow.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
            {
                // Cleared only once the window is gone, so the window-open flag stays set during
                // the closing animation.
                Constance.SomeWindowWasOpen = false;
                this.gameObject.SetActive(false);

                Constance.GetGameMode = "Trick";
                WindowController.Instance.StartGameLevel();
                ScrollZoomCamera.Instance.CanScroll = true;
            });
        });
    }

    /// <summary>
    /// The window shrinks over 0.4 s. Then the stars are hidden, the sorting layer is restored and
    /// the object is deactivated. Finally the background fades before subscribers are notified.
    /// </summary>
    void CloseWindow()
    {
        ScrollZoomCamera.Instance.CanScroll = true;
        Constance.SomeWindowWasOpen = false;
        ScrollZoomCamera.Instance.CanScroll = true;
        _buttonStartLevel.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.15f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow);
        _light.SetActive(false);

        _mainWindow.transform.DOScale(new Vector3(0, 0, 0), 0.4f).OnComplete(() =>
        {
            _imageStar_1.gameObject.SetActive(false);
            _imageStar_2.gameObject.SetActive(false);
            _imageStar_3.gameObject.SetActive(false);

            _canvas.sortingLayerName = "Default";
            this.gameObject.SetActive(false);

            _bgWindow.DOColor(new Color32(255, 255, 255, 0), 0.5f).OnComplete(() =>
            {
                // Checked for null because raising an event that has no subscribers would throw.
                if (OnShowButtonBackDelegate != null)
                {
                    OnShowButtonBackDelegate();
                }
            });
        });
    }

    /// <summary>
    /// Turns off all eight target and done blocks. AllInformation then turns on only the pair that
    /// matches the level's target type.
    /// </summary>
    void DeactiveAllBloclk()
    {
        _blockStrikeAllBalls.SetActive(false);
        _blockBackStrike.SetActive(false);
        _blockCoinsStrike.SetActive(false);
        _blockTimeStrike.SetActive(false);

        _blockStrikeAllBallsDone.SetActive(false);
        _blockBackStrikeDone.SetActive(false);
        _blockCoinsStrikeDone.SetActive(false);
        _blockTimeStrikeDone.SetActive(false);        
    }
}
