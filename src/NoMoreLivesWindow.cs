/*
 * A popup whose two buttons both shrink it to zero over 0.5 s, then deactivate and destroy its
 * GameObject.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class NoMoreLivesWindow : MonoBehaviour
{
    [SerializeField]
    Button _buttonClose;
    [SerializeField]
    Button _buttonWatchAdvertising;
    
	void Start ()
    {
        _buttonClose.onClick.AddListener(CloseWindow);
        _buttonWatchAdvertising.onClick.AddListener(WatchAdvertising);
    }

    /// <summary>
    /// Does the same as CloseWindow. The object is destroyed, so the window must be instantiated
    /// anew to be shown again.
    /// </summary>
    void WatchAdvertising()
    {
        gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        });
    }

    void CloseWindow()
    {
        gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        });
    }
}
