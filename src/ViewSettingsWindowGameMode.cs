/*
 * Drives an in-game settings window. When enabled, it resets to its general tab, plays an opening
 * animation with DOTween and shows the current sound and music flags on their buttons. Listeners
 * added in Start let the player switch between a general tab and a quality tab, pick one of three
 * quality levels, toggle sound and music, or close the window by continuing, returning to the menu
 * or restarting. Quality and audio choices go into static state in ProfilePlayer and Constance,
 * and the audio flags are also saved to PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every serialized reference must be assigned in the Inspector, because the handlers dereference
/// them directly.
/// </summary>
public class ViewSettingsWindowGameMode : MonoBehaviour
{
    [SerializeField] private GameObject _panelGeneral;
    [SerializeField] private GameObject _panelQulity;
    [SerializeField] private Button _buttonContinue;
    [SerializeField] private Button _buttonReturnLobby;
    [SerializeField] private Button _buttonResturtLevel;
    [SerializeField] private Button _buttonSound;
    [SerializeField] private Button _buttonMusic;
    [SerializeField] private Image _bgWindow;
    [SerializeField] private GameObject _bg;
    /// <summary>
    /// Each True/False sprite pair is chosen by the matching Constance flag, both in OnEnable and
    /// when a toggle flips it.
    /// </summary>
    [SerializeField] private Sprite _imageButtonSoundTrue;
    [SerializeField] private Sprite _imageButtonSoundFalse;
    [SerializeField] private Sprite _imageButtonMusicTrue;
    [SerializeField] private Sprite _imageButtonMusicFalse;
    [SerializeField] private GameController _gameController;
    [SerializeField] private Button _buttonGeneral;
    [SerializeField] private Button _buttonQuality;
    [SerializeField] private Button _buttonSimpleQuality;
    [SerializeField] private Button _buttonMediumQuality;
    [SerializeField] private Button _buttonHardQuality;
    /// <summary>
    /// _spriteActive marks the selected tab button and _spriteNoActive marks the other one. The tab
    /// handlers and OnEnable always set them as a pair.
    /// </summary>
    [SerializeField] private Sprite _spriteActive;
    [SerializeField] private Sprite _spriteNoActive;
    /// <summary>
    /// Each handler that touches these shows exactly one of the three, matching quality level 1, 2
    /// or 3.
    /// </summary>
    [SerializeField] private GameObject _kolo_simple;
    [SerializeField] private GameObject _kolo_medium;
    [SerializeField] private GameObject _kolo_hard;

    /// <summary>
    /// Set false each time the window opens and true once the quality tab has been shown.
    /// </summary>
    private bool CheckFps { get; set; }
    
    /// <summary>
    /// Listeners are added in Start, which runs once, rather than in OnEnable, so reopening the
    /// window does not add duplicate handlers.
    /// </summary>
    void Start()
    {
        _buttonContinue.onClick.AddListener(ContinueGame);
        _buttonReturnLobby.onClick.AddListener(Menu);
        _buttonResturtLevel.onClick.AddListener(Restart);
        _buttonSound.onClick.AddListener(Sound);
        _buttonMusic.onClick.AddListener(Music);
        _buttonSimpleQuality.onClick.AddListener(ClickSimpleQuality);
        _buttonMediumQuality.onClick.AddListener(ClickMediumQuality);
        _buttonHardQuality.onClick.AddListener(ClickHardQuality);
        _buttonQuality.onClick.AddListener(ClickButtonQuality);
        _buttonGeneral.onClick.AddListener(ClickButtonGenmeral);
    }

    private void ClickButtonGenmeral()
    {
        _buttonGeneral.transform.GetComponent<Image>().sprite = _spriteActive;
        _buttonQuality.transform.GetComponent<Image>().sprite = _spriteNoActive;
        _panelGeneral.SetActive(true);
        _panelQulity.SetActive(false);
    }

    /// <summary>
    /// Besides switching tabs, this syncs the markers and tints to the stored quality. A stored
    /// value outside 1 to 3 leaves them as they were.
    /// </summary>
    private void ClickButtonQuality()
    {
        _buttonGeneral.transform.GetComponent<Image>().sprite = _spriteNoActive;
        _buttonQuality.transform.GetComponent<Image>().sprite = _spriteActive;
        _panelGeneral.SetActive(false);
        _panelQulity.SetActive(true);

        switch (ProfilePlayer.GetQuality)
        {
            case 1:
                _kolo_simple.SetActive(true);
                _kolo_medium.SetActive(false);
                _kolo_hard.SetActive(false);
                // The selected level's button is tinted green (0, 255, 12) and the others are
                // reset to white, which leaves their sprites untinted.
                _buttonSimpleQuality.transform.GetComponent<Image>().color = new Color32(0, 255, 12, 255);
                _buttonMediumQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                _buttonHardQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                break;
            case 2:
                _kolo_simple.SetActive(false);
                _kolo_medium.SetActive(true);
                _kolo_hard.SetActive(false);
                _buttonSimpleQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                _buttonMediumQuality.transform.GetComponent<Image>().color = new Color32(0, 255, 12, 255);
                _buttonHardQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                break;
            case 3:
                _kolo_simple.SetActive(false);
                _kolo_medium.SetActive(false);
                _kolo_hard.SetActive(true);
                _buttonSimpleQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                _buttonMediumQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                _buttonHardQuality.transform.GetComponent<Image>().color = new Color32(0, 255, 12, 255);
                break;
        }

        CheckFps = true;
    }

    /// <summary>
    /// Each quality handler updates the markers and tints first, then stores the level in
    /// ProfilePlayer, then asks the GameController to swap the room materials and the ball.
    /// </summary>
    private void ClickSimpleQuality()
    {
        _kolo_simple.SetActive(true);
        _kolo_medium.SetActive(false);
        _kolo_hard.SetActive(false);
        _buttonSimpleQuality.transform.GetComponent<Image>().color = new Color32(0, 255, 12, 255);
        _buttonMediumQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        _buttonHardQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        // UpdateWasClearLevel is called only after the new level has been assigned.
        ProfilePlayer.GetQuality = 1;
        ProfilePlayer.UpdateWasClearLevel();
        _gameController.SimpleMaterialsRoom();
        _gameController.SimpleBall();
    }

    private void ClickMediumQuality()
    {
        _kolo_simple.SetActive(false);
        _kolo_medium.SetActive(true);
        _kolo_hard.SetActive(false);
        _buttonSimpleQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        _buttonMediumQuality.transform.GetComponent<Image>().color = new Color32(0, 255, 12, 255);
        _buttonHardQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        ProfilePlayer.GetQuality = 2;
        ProfilePlayer.UpdateWasClearLevel();
        // Medium quality pairs the medium room materials with HardBall, the same ball call that
        // the hard level uses.
        _gameController.MediumMaterialsRoom();
        _gameController.HardBall();
    }

    private void ClickHardQuality()
    {
        _kolo_simple.SetActive(false);
        _kolo_medium.SetActive(false);
        _kolo_hard.SetActive(true);
        _buttonSimpleQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        _buttonMediumQuality.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        _buttonHardQuality.transform.GetComponent<Image>().color = new Color32(0, 255, 12, 255);
        ProfilePlayer.GetQuality = 3;
        ProfilePlayer.UpdateWasClearLevel();
        _gameController.HardMaterialsRoom();
        _gameController.HardBall();
    }

    /// <summary>
    /// Runs on every activation, so the window always reopens on the general tab, whatever tab was
    /// open when it closed.
    /// </summary>
    private void OnEnable()
    {
        _panelGeneral.SetActive(true);
        _buttonGeneral.transform.GetComponent<Image>().sprite = _spriteActive;
        _buttonQuality.transform.GetComponent<Image>().sprite = _spriteNoActive;
        CheckFps = false;
        _panelQulity.SetActive(false);
        // Sets Unity's global time scale to 2. With DOTween's default scaled update, the 1.5 s
        // fade below then finishes in about 0.75 real seconds.
        Time.timeScale = 2f;
        GoogleAnalyticsV3.instance.LogScreen("Window_Settings_01.03");
        // The panel starts at scale zero over a fully transparent backdrop. The panel then grows
        // to full size in 0.45 s while the backdrop darkens to alpha 140 of 255.
        _bg.transform.localScale = new Vector3(0f, 0f, 0f);
        _bgWindow.color = new Color32(0, 0, 0, 0);
        _bgWindow.DOColor(new Color32(0, 0, 0, 140), 1.5f).OnComplete(()=>{ });
        _bg.transform.DOScale(new Vector3(1f, 1f, 1f), 0.45f);

        // The sprites are read from the Constance flags on every open, so changes made elsewhere
        // appear here.
        if (Constance.PlayMusicGame)
        {
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicTrue;
        }
        else
        {
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicFalse;
        }
        if (Constance.PlaySoundGame)
        {
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundTrue;
        }
        else
        {
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundFalse;
        }
    }

    /// <summary>
    /// Acts only in the "Trick" game mode; in any other mode the button does nothing. Deactivation
    /// and the controller calls wait for the 0.9 s backdrop fade to complete.
    /// </summary>
    private void Restart()
    {
        if (Constance.GetGameMode == "Trick")
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1f);
            _bg.transform.DOScale(new Vector3(0f, 0f, 0f), 0.35f);
            _bgWindow.DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                _gameController.BackToMenu();
                WindowControllerTrickShot.Instance.ResturtLevel();
            });
        }
    }

    /// <summary>
    /// SomeWindowWasOpen is cleared at once, but the object is disabled only when the 0.9 s fade
    /// ends. The 0.35 s shrink runs alongside it, so the panel vanishes before the object is
    /// disabled.
    /// </summary>
    private void ContinueGame()
    {
        Constance.SomeWindowWasOpen = false;
        _bgWindow.DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1f);
        _bg.transform.DOScale(new Vector3(0f, 0f, 0f), 0.35f);
    }

    /// <summary>
    /// In the completion callback, the TrickShot controller returns to the menu first, then the
    /// game controller does, and the window disables itself last.
    /// </summary>
    private void Menu()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1f);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);
        _bg.transform.DOScale(new Vector3(0f, 0f, 0f), 0.35f);
        _bgWindow.DOColor(new Color32(0, 0, 0, 0), 0.9f).OnComplete(() =>
        {
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
            gameObject.SetActive(false);
        });
    }
    
    /// <summary>
    /// Flips the flag and saves it to PlayerPrefs under "SOUND" as 1 or 0. The click sound is
    /// requested only in the branch that turns sound on, after the flag becomes true.
    /// </summary>
    private void Sound()
    {
        if (Constance.PlaySoundGame)
        {
            Constance.PlaySoundGame = false;
            PlayerPrefs.SetInt("SOUND", 0);
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundFalse;
        }
        else
        {
            Constance.PlaySoundGame = true;
            PlayerPrefs.SetInt("SOUND", 1);
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundTrue;
        }
    }
    
    /// <summary>
    /// Unlike Sound, the click is requested in both branches before the flag changes. The new state
    /// is then saved under "MUSIC" and passed to SoundManager.PlayMusic.
    /// </summary>
    private void Music()
    {
        if (Constance.PlayMusicGame)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);
            Constance.PlayMusicGame = false;
            PlayerPrefs.SetInt("MUSIC", 0);
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicFalse;
            SoundManager.Instance.PlayMusic(false);
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);
            Constance.PlayMusicGame = true;
            PlayerPrefs.SetInt("MUSIC", 1);
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicTrue;
            SoundManager.Instance.PlayMusic(true);
        }
    }
}
