/*
 * Warning popup: on enable, the backdrop Image on this object fades to partial black over 0.5 s,
 * and only then does the content grow from zero to full size over 0.7 s. The OK button plays a
 * click, fades the backdrop and shrinks the content.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class WarningInternetTrickShot : MonoBehaviour
{
    [SerializeField] private Button _buttonOk;
    [SerializeField] private GameObject _bg;

    void Start()
    {
        _buttonOk.onClick.AddListener(ClickButtonOk);
    }
    private void OnEnable()
    {
        // These are reset on every enable, so each opening replays the full animation from zero.
        _bg.transform.localScale = new Vector3(0, 0, 0);
        gameObject.transform.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 147), 0.5f).OnComplete(() =>
        {
             _bg.transform.DOScale(new Vector3(1, 1, 1), 0.7f);
        });
    }
    private void ClickButtonOk()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1);
        // Deactivation and the flag reset wait for the 0.95 s backdrop fade; the 0.7 s shrink
        // ends first.
        gameObject.transform.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), 0.95f).OnComplete(() =>
        {
            Constance.SomeWindowWasOpen = false;
            gameObject.SetActive(false);
        });
        _bg.transform.DOScale(new Vector3(0, 0, 0), 0.7f);
    }
}
