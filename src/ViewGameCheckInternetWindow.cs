/*
 * Closes this dialog on button click by playing two sounds, shrinking the background and fading
 * the window's image, then hiding the window and returning both controllers to the menu.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewGameCheckInternetWindow : MonoBehaviour
{
    [SerializeField] private GameObject _bg;
    [SerializeField] private Button _buttonClose;
    [SerializeField] private GameController _gameController;

    private void Start()
    {
        _buttonClose.onClick.AddListener(Close);
    }

    private void Close()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel);
        // The shrink takes 0.35 s and the fade 0.5 s, so the callback starts after both.
        _bg.transform.DOScale(new Vector3(0, 0, 0), 0.35f);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            // The open-window flag clears only once the fade ends.
            Constance.SomeWindowWasOpen = false;
            WindowControllerTrickShot.Instance.BackToMenu();
            _gameController.BackToMenu();
        });
    }
}
