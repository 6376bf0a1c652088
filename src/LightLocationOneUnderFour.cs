/*
 * Sets the night sprite for this object, switches three static objects on, and runs two blink
 * loops for _star and _pool at their own intervals. Both blinking objects start dark and flip once
 * per interval, and their handles are kept so the else branch can stop them.
 */
using System.Collections;
using UnityEngine;

public class LightLocationOneUnderFour : MonoBehaviour
{
    [SerializeField]
    private float _starTime = 3f;

    [SerializeField]
    private GameObject _star;

    [SerializeField]
    private GameObject _cinema;
    [SerializeField]
    private GameObject _store;
    [SerializeField]
    private GameObject _iconPoolStatic;

    Coroutine ActiveStarCoroutine;

    [SerializeField]
    private GameObject _pool;
    [SerializeField] private float _poolTime = 3.5f;
    Coroutine ActivePoolCoroutine;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_05");
            _star.SetActive(false);
            // This script never switches _iconPoolStatic, _store or _cinema off again.
            _iconPoolStatic.SetActive(true);
            _pool.SetActive(false);
            _store.SetActive(true);
            _cinema.SetActive(true);
            ActiveStarCoroutine = StartCoroutine(Star());
            ActivePoolCoroutine = StartCoroutine(Pool());
        }
        else
        {
            if (ActiveStarCoroutine != null)
                StopCoroutine(ActiveStarCoroutine);

            if (ActivePoolCoroutine != null)
                StopCoroutine(ActivePoolCoroutine);
        }
    }

    private IEnumerator Pool()
    {
        while (true)
        {
            yield return new WaitForSeconds(_poolTime);

            if (_pool.activeSelf) _pool.SetActive(false);
            else _pool.SetActive(true);
        }
    }

    /// <summary>
    /// With the defaults, _star flips at 3, 6 and 9 s and _pool at 3.5, 7 and 10.5 s, so their
    /// flips coincide again only near 21 s.
    /// </summary>
    private IEnumerator Star()
    {
        while (true)
        {
            yield return new WaitForSeconds(_starTime);
            if (_star.activeSelf) _star.SetActive(false);
            else _star.SetActive(true);
        }
    }
}
