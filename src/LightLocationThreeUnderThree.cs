/*
 * Animates three signs of a Tokyo block. OnEnable sets this object's sprite, switches all four
 * objects off and starts three coroutines. H swaps _h and _h_red back and forth, while China_2 and
 * China_3 each flip one sign after every wait.
 */
using System.Collections;
using UnityEngine;

public class LightLocationThreeUnderThree : MonoBehaviour
{
    //Ночь Токио 03
    //H
    [SerializeField] private GameObject _h;
    [SerializeField] private GameObject _h_red;
    //China 1
    [SerializeField] private GameObject _china_2;
    //China 2
    [SerializeField] private GameObject _china_3;

    Coroutine ActiveHCoroutine;
    Coroutine ActiveChina_2Coroutine;
    Coroutine ActiveChina_3Coroutine;

    /// <summary>
    /// _h_Time sets only how long _h stays up. The red phase is fixed at 3 s in H.
    /// </summary>
    [SerializeField] private float _h_Time = 3f;
    [SerializeField] private float _china_2_Time = 2f;
    [SerializeField] private float _china_3_Time = 4f;

    void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_23");
            _h.SetActive(false);
            _h_red.SetActive(false);
            _china_2.SetActive(false);
            _china_3.SetActive(false);
            ActiveHCoroutine = StartCoroutine(H());
            ActiveChina_2Coroutine = StartCoroutine(China_2());
            ActiveChina_3Coroutine = StartCoroutine(China_3());
        }
        else
        {
            if (ActiveHCoroutine != null)
            {
                StopCoroutine(ActiveHCoroutine);
            }
            if (ActiveChina_2Coroutine != null)
            {
                StopCoroutine(ActiveChina_2Coroutine);
            }
            if (ActiveChina_3Coroutine != null)
            {
                StopCoroutine(ActiveChina_3Coroutine);
            }
        }
    }

    /// <summary>
    /// Both objects start off, so nothing shows for the first _h_Time seconds. With the default 3
    /// s, red shows at 3 s, plain at 6 s and red at 9 s, a 6 s cycle.
    /// </summary>
    IEnumerator H()
    {
        while (true)
        {
            yield return new WaitForSeconds(_h_Time);
            // One object is turned off in the same step as the other is turned on, so the two
            // never show together.
            _h.SetActive(false);
            _h_red.SetActive(true);
            yield return new WaitForSeconds(3f);
            _h_red.SetActive(false);
            _h.SetActive(true);

        }
    }

    /// <summary>
    /// By default China_2 flips at 2, 4 and 6 s and China_3 at 4 and 8 s, so at 4 s both change in
    /// the same frame.
    /// </summary>
    IEnumerator China_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_china_2_Time);

            if (_china_2.activeSelf)
            {
                _china_2.SetActive(false);
            }
            else
            {
                _china_2.SetActive(true);
            }
        }
    }

    IEnumerator China_3()
    {
        while (true)
        {
            yield return new WaitForSeconds(_china_3_Time);

            if (_china_3.activeSelf)
            {
                _china_3.SetActive(false);
            }
            else
            {
                _china_3.SetActive(true);
            }
        }
    }
}
