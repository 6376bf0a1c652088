/*
 * Drives the night lights of one map block. OnEnable sets this object's sprite from Resources,
 * puts the signs in a fixed start state and starts one coroutine for each blinking sign. Each
 * coroutine flips its sign's active state after every wait of its own interval, so the sign is lit
 * for one interval and dark for the next. The coroutine handles are kept in fields so that the
 * other branch of OnEnable can stop them.
 */
using System.Collections;
using UnityEngine;

public class LightLocationOneUnderTwo : MonoBehaviour
{
    //1-2Ночь 3
    [SerializeField] private GameObject _fashionStore;
    /// <summary>
    /// Handles returned by StartCoroutine, one for each blinking sign. _bar_1 has no handle because
    /// it is only switched on and never blinks.
    /// </summary>
    private Coroutine ActiveFashionStoreCoroutine;
    [SerializeField] private GameObject _modernCenter;
    private Coroutine ActiveModernCenterCoroutine;
    [SerializeField] private GameObject _bar_1;
    [SerializeField] private GameObject _bar_2;
    private Coroutine ActiveBar_2Coroutine;
    [SerializeField] private GameObject _apteka;
    private Coroutine ActiveAptekaCoroutine;

    /// <summary>
    /// Half-periods in seconds, waited through WaitForSeconds and so scaled by Time.timeScale. A
    /// value set in the Inspector replaces these defaults.
    /// </summary>
    [SerializeField] private float _fashionStoreTime = 3f;
    [SerializeField] private float _modernCenterTime = 3f;
    [SerializeField] private float _bar_2Time = 4f;
    [SerializeField] private float _aptekaTime = 5f;
    


    void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // Needs a SpriteRenderer on this object, or GetComponent returns null and this line
            // throws.
            transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_03");
            _fashionStore.SetActive(false);
            _modernCenter.SetActive(false);
            _bar_1.SetActive(true);
            _bar_2.SetActive(false);
            _apteka.SetActive(false);

            // All four coroutines start in the same frame. With the defaults, the two 3 s signs
            // flip together at 3, 6 and 9 s, _bar_2 flips at 4 and 8 s, and _apteka at 5 and 10 s.
            ActiveFashionStoreCoroutine = StartCoroutine(FashionStore());
            ActiveModernCenterCoroutine = StartCoroutine(ModernCenter());
            ActiveBar_2Coroutine = StartCoroutine(Bar_2());
            ActiveAptekaCoroutine = StartCoroutine(Apteka());
        }
        else
        {
            // Stops each stored coroutine. The null checks skip handles that were never set.
            if (ActiveFashionStoreCoroutine != null)
            {
                StopCoroutine(ActiveFashionStoreCoroutine);
            }
            if (ActiveModernCenterCoroutine != null)
            {
                StopCoroutine(ActiveModernCenterCoroutine);
            }
            if (ActiveBar_2Coroutine != null)
            {
                StopCoroutine(ActiveBar_2Coroutine);
            }
            if (ActiveAptekaCoroutine != null)
            {
                StopCoroutine(ActiveAptekaCoroutine);
            }
        }
    }

    /// <summary>
    /// _apteka starts dark, so by default it lights at 5 s, goes dark at 10 s and repeats with a 10
    /// s period.
    /// </summary>
    IEnumerator Apteka()
    {
        while (true)
        {
            yield return new WaitForSeconds(_aptekaTime);

            // activeSelf reads the object's own flag, so the flip works even while a parent is
            // inactive.
            if (_apteka.activeSelf)
            {
                _apteka.SetActive(false);
            }
            else
            {
                _apteka.SetActive(true);
            }
        }
    }

    IEnumerator Bar_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_bar_2Time);

            if (_bar_2.activeSelf)
            {
                _bar_2.SetActive(false);
            }
            else
            {
                _bar_2.SetActive(true);
            }
        }
    }

    IEnumerator ModernCenter()
    {
        while (true)
        {
            yield return new WaitForSeconds(_modernCenterTime);

            if (_modernCenter.activeSelf)
            {
                _modernCenter.SetActive(false);
            }
            else
            {
                _modernCenter.SetActive(true);
            }
        }
    }

    IEnumerator FashionStore()
    {
        while (true)
        {
            yield return new WaitForSeconds(_fashionStoreTime);

            if (_fashionStore.activeSelf)
            {
                _fashionStore.SetActive(false);
            }
            else
            {
                _fashionStore.SetActive(true);
            }
        }
    }

}
