/*
 * Holds the trick-shot scene's popup GameObjects and opens them by name through a static Instance.
 * ShowWindow uses Constance.SomeWindowWasOpen as a one-at-a-time lock, and the popups clear it
 * again when they close. The class also initialises the UnityAds component on its own GameObject,
 * both on enable and on request from each popup. It passes level restarts and menu returns on to
 * SinteticPreloader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WindowControllerTrickShot : MonoBehaviour
{

    [SerializeField] GameObject _settingsWindow;

    [SerializeField] GameObject _trickLevelWin;

    [SerializeField] GameObject _notEnoughtLifes;

    [SerializeField] GameObject _notEnoughtTime;

    [SerializeField] GameObject _notEnoughtStrike;

    [SerializeField] GameObject _gameCheckInternetWindow;

    [SerializeField] GameObject _selectCueWindowTrickShot;


    /// <summary>
    /// Assigned in Awake, so the last instance to awake is the one other scripts reach.
    /// </summary>
    public static WindowControllerTrickShot Instance;

    private void Awake()
    {
        Instance = this;
       
    }

    private void OnEnable()
    {
        InitializeVideo();
    }


    /// <summary>
    /// This needs a UnityAds component on the same GameObject, and each popup calls it again from
    /// its own OnEnable.
    /// </summary>
    public void InitializeVideo()
    {
        gameObject.GetComponent<UnityAds>().Initialize();
    }

    public void ResturtLevel()
    {
        SinteticPreloader.Instance.ResturtLevel();
    }

    public void ShowWindow(string NameWindow)
    {
        // Constance.SomeWindowWasOpen acts as a global lock: it is set before the switch and
        // cleared again when nothing is shown, for an unknown name or a blocked settings or cue
        // window.
        if (Constance.SomeWindowWasOpen == false)
        {
            Constance.SomeWindowWasOpen = true;


            // The name is matched exactly, case included, so a misspelled name falls through to
            // default and only releases the lock.
            switch (NameWindow)
            {
                case "SettingsWindowGameMode":
                    // The settings window only opens when CheckSpinController reports false.
                    if (!WhiteBallController.Instance.CheckSpinController())
                    {
                        _settingsWindow.SetActive(true);
                    }
                    else
                    {
                        Constance.SomeWindowWasOpen = false;
                    }
                    break;
                case "TrickLevelWin":
                    _trickLevelWin.SetActive(true);
                    break;
                case "NotEnoughtLifes":
                    _notEnoughtLifes.SetActive(true);
                    break;
                case "NotEnoughtTime":
                    _notEnoughtTime.SetActive(true);
                    break;
                case "NotEnoughtStrike":

                    // On CoinsStrike levels, FaildCoinsLevel runs before the out-of-strikes popup
                    // is activated.
                    if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
                    {
                        WhiteBallController.Instance.FaildCoinsLevel();
                    }

                    _notEnoughtStrike.SetActive(true);
                    break;
                case "GameCheckInternet":
                    _gameCheckInternetWindow.SetActive(true);
                    break;
                case "SelectCueWindowTrickShot":
                    if (!WhiteBallController.Instance.CheckSpinController())
                    {
                        _selectCueWindowTrickShot.SetActive(true);
                    }
                    else
                    {
                        Constance.SomeWindowWasOpen = false;
                    }
                    break;
                default:
                    Constance.SomeWindowWasOpen = false;
                    break;


            }
        }
    }


   
    /// <summary>
    /// Menu navigation is delegated to SinteticPreloader, and the popups call this from their Close
    /// callbacks.
    /// </summary>
    public void BackToMenu()
    {
        SinteticPreloader.Instance.BackToMenu();
    }
}
