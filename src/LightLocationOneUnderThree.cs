/*
 * Sets this object's night sprite, switches _bakery on, and blinks three signs, each on its own
 * coroutine and interval. The blinking signs start dark and flip once per interval, so each is lit
 * for one interval and dark for the next. The handles are kept so the else branch can stop the
 * loops.
 */
using System.Collections;
using UnityEngine;

public class LightLocationOneUnderThree : MonoBehaviour
{
    [SerializeField] private float _cafeTime = 3f;
    [SerializeField] private float _cafeMidTime = 4.5f;
    [SerializeField] private float _bottomMidTime = 5.1f;
    [SerializeField] private GameObject _cafe;
    [SerializeField] private GameObject _bakery;
    Coroutine ActiveCafeCoroutine;
    [SerializeField] private GameObject _cafeMid;
    Coroutine ActiveCafeMidCoroutine;
    [SerializeField] private GameObject _bottomMid;
    Coroutine ActiveBottomMidCoroutine;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_04");
            _cafe.SetActive(false);
            _cafeMid.SetActive(false);
            _bottomMid.SetActive(false);
            // No loop here touches _bakery, so this script leaves it lit.
            _bakery.SetActive(true);
            ActiveCafeCoroutine = StartCoroutine(Cafe());
            ActiveCafeMidCoroutine = StartCoroutine(CafeMid());
            ActiveBottomMidCoroutine = StartCoroutine(BottomMid());
        }
        else
        {
            if (ActiveCafeCoroutine != null)
                StopCoroutine(ActiveCafeCoroutine);

            if (ActiveCafeMidCoroutine != null)
                StopCoroutine(ActiveCafeMidCoroutine);

            if (ActiveBottomMidCoroutine != null)
                StopCoroutine(ActiveBottomMidCoroutine);
        }
    }

    private IEnumerator BottomMid()
    {
        while (true)
        {
            yield return new WaitForSeconds(_bottomMidTime);
            if (_bottomMid.activeSelf) _bottomMid.SetActive(false);
            else _bottomMid.SetActive(true);
        }
    }

    private IEnumerator CafeMid()
    {
        while (true)
        {
            yield return new WaitForSeconds(_cafeMidTime);
            if (_cafeMid.activeSelf) _cafeMid.SetActive(false);
            else _cafeMid.SetActive(true);
        }
    }

    /// <summary>
    /// With the defaults, _cafe flips at 3, 6 and 9 s and _cafeMid at 4.5 and 9 s, so the two
    /// change together around 9 s, while _bottomMid, flipping every 5.1 s, drifts against both.
    /// </summary>
    private IEnumerator Cafe()
    {
        while (true)
        {
            yield return new WaitForSeconds(_cafeTime);
            if (_cafe.activeSelf) _cafe.SetActive(false);
            else _cafe.SetActive(true);
        }
    }
}
