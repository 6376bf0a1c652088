/*
 * Opens the start menu's windows one at a time. Each Show method does nothing while
 * Constance.SomeWindowWasOpen is true; otherwise it closes the settings panel, sets that flag and
 * opens its window. Rating, user info and shop windows slide in with a DOTween move from three
 * screen heights below to the origin over one second. The last two methods swap the menu for a
 * preloader when a game starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WindowController : MonoBehaviour {
    [SerializeField]
    private PanelSettingsStartMenu _panelSettingsStartMenu;
    [SerializeField]
    private GameObject _menu;
    [SerializeField]
    private GameObject _sinteticPreloader;

    [SerializeField]
    private GameObject _sinteticPreloaderBot;

    [SerializeField]
    private GameObject _prizeWindow;

    [SerializeField]
    private GameObject _rewardsPanel;

    [SerializeField]
    private GameObject _ratingWindow;
    [SerializeField]
    private GameObject _userInfo;
    [SerializeField]
    private GameObject _openBoxWindow;
    [SerializeField]
    private GameObject _shopWindow;
    [SerializeField]
    private GameObject _noInternetConnection;
    [SerializeField]
    private GameObject _prizeRating;

    /// <summary>
    /// Each enable shows the menu and hides the level preloader.
    /// </summary>
    private void OnEnable() {
        _menu.SetActive(true);
        _sinteticPreloader.SetActive(false);
    }
    /// <summary>
    /// Set in Awake; the last instance to wake is the one other scripts reach.
    /// </summary>
    public static WindowController Instance;
    private void Awake() {
        Instance = this;
    }
    /// <summary>
    /// Names are matched exactly and case-sensitively. No method here clears SomeWindowWasOpen, so
    /// once it is set every later Show call is ignored until it is set false again.
    /// </summary>
    public void ShowWindow(string NameWindow) {
        if(Constance.SomeWindowWasOpen == false) {
        _panelSettingsStartMenu.ClosePanel();
            Constance.SomeWindowWasOpen = true;
            switch (NameWindow) {
                case "PrizeRatingWindow":
                    _prizeRating.SetActive(true);
                    break;
                case "ViewRatingVindow":
                   {
                        _ratingWindow.SetActive(true);
                        // Placed three screen heights below and at scale 1 before the tween, so
                        // each opening slides up from the same start even if an earlier one left
                        // it elsewhere.
                        _ratingWindow.transform.localPosition = new Vector3(0f, -Screen.height * 3, 0f);
                        _ratingWindow.transform.localScale = new Vector3(1, 1, 1);
                        _ratingWindow.SetActive(true);
                        _ratingWindow.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1);
                        break;
                    }
                case "NoInternetConnectionStartMenu":
                    {
                        _noInternetConnection.SetActive(true);
                        break;
                    }
                case "PrizeWindow":
                    {
                        _prizeWindow.SetActive(true);
                        break;
                    }
                case "OpenBoxWindow":
                    {
                        _openBoxWindow.SetActive(true);
                        break;
                    }
                case "RewardsPanel":
                    {
                        _rewardsPanel.SetActive(true);
                        break;
                    }
            }
        }
    }
    public void ShowWindowUserInfo() {
        if (Constance.SomeWindowWasOpen == false) {
            _panelSettingsStartMenu.ClosePanel();
            Constance.SomeWindowWasOpen = true;
            _userInfo.transform.localPosition = new Vector3(0f, -Screen.height * 3, 0f);
            _userInfo.transform.localScale = new Vector3(1, 1, 1);
            _userInfo.SetActive(true);
            _userInfo.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1);
        }
    }
    public void ShowWindowShopCues(string NameWindow) {
        if (Constance.SomeWindowWasOpen == false) {
            _panelSettingsStartMenu.ClosePanel();
            Constance.SomeWindowWasOpen = true;
            _shopWindow.transform.localPosition = new Vector3(0f, -Screen.height * 3, 0f);
            _shopWindow.transform.localScale = new Vector3(1, 1, 1);
            _shopWindow.SetActive(true);
            _shopWindow.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1);
        }
    }
    /// <summary>
    /// Hides the menu and activates the preloader first, then calls
    /// SinteticPreloader.Instance.StartGameLevel.
    /// </summary>
    public void StartGameLevel() {
        _menu.SetActive(false);
        _sinteticPreloader.SetActive(true);
        SinteticPreloader.Instance.StartGameLevel();
        
       
        
        }
    /// <summary>
    /// Only swaps the menu for the bot preloader; nothing else is started here.
    /// </summary>
    public void StartPlayWithBot() {
        _menu.SetActive(false);
        _sinteticPreloaderBot.SetActive(true);
        
     
    }
}
