/*
 * Popup that, each time it is enabled, moves its canvas onto the Map sorting layer, locks map
 * scrolling, resets the backdrop to transparent and the block to zero scale, then fades in the
 * backdrop and pops the block. Close reverses this: scrolling unlocks at once, but the layer
 * reset, clearing the shared window-open flag and deactivation wait until the 1.3 s backdrop fade
 * completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewWindowCheckInternetConnection : MonoBehaviour
{
    [SerializeField] private Canvas _canvas;
    [SerializeField] private Button _buttonClose;
    [SerializeField] private Image _bgWindow;
    [SerializeField] private GameObject _block;

    void Start()
    {
        _buttonClose.onClick.AddListener(Close);
    }
    private void OnEnable()
    {
        _canvas.sortingLayerName = "Map";
        ScrollZoomCamera.Instance.CanScroll = false;


        _bgWindow.color = new Color32(0, 0, 0, 0);
        _block.transform.localScale = new Vector3(0, 0, 0);

        _bgWindow.DOColor(new Color32(0, 0, 0, 203), 1.5f).OnComplete(() =>
        {
        }
        );
        SoundManager.Instance.PlaySound(SoundManager.Instance.ShowWindow, 1);
        // Grows to 1.2 in 0.4 s and then settles to 1 in 0.25 s, an overshoot lasting 0.65 s in
        // total.
        _block.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f).OnComplete(() =>
        {
            _block.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
        });

    }
    private void Close()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        ScrollZoomCamera.Instance.CanScroll = true;
        _bgWindow.DOColor(new Color32(0, 0, 0, 0), 1.3f).OnComplete(() =>
        {
            _canvas.sortingLayerName = "Default";
            Constance.SomeWindowWasOpen = false;
            gameObject.SetActive(false);
        }
        );
        SoundManager.Instance.PlaySound(SoundManager.Instance.CloseWindow, 1);
        _block.transform.DOScale(new Vector3(0f, 0f, 0f), 0.7f);
    }
}
