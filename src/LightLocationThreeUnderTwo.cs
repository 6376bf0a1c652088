/*
 * Animates the signs of a Tokyo block. OnEnable sets this object's sprite, switches the three sign
 * objects off and starts two coroutines. TTP alternates _ttp_1 and _ttp_4, and Pizza flips one
 * sign.
 */
using System.Collections;
using UnityEngine;

public class LightLocationThreeUnderTwo : MonoBehaviour
{
    //Ночь токио 02
    //Ттp
    [SerializeField] private GameObject _ttp_1;
    [SerializeField] private GameObject _ttp_4;
    Coroutine ActiveTtpCoroutine;
    //Пицца
    [SerializeField] private GameObject _pizza;
    Coroutine ActivePizzaCoroutine;

    [SerializeField] private float _ttp_Time = 2f;
    [SerializeField] private float _pizza_Time = 2f;

    void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_22");
            _ttp_1.SetActive(false);
            _ttp_4.SetActive(false);
            _pizza.SetActive(false);
            ActiveTtpCoroutine = StartCoroutine(TTP());
            ActivePizzaCoroutine = StartCoroutine(Pizza());
        }
        else
        {
            // Stops both stored coroutines, skipping handles that were never set.
            if (ActiveTtpCoroutine != null)
            {
                StopCoroutine(ActiveTtpCoroutine);
            }
            if (ActivePizzaCoroutine != null)
            {
                StopCoroutine(ActivePizzaCoroutine);
            }
        }
    }

    /// <summary>
    /// Nothing shows for the first _ttp_Time seconds. By default _ttp_4 lights at 2 s, _ttp_1 at 5
    /// s and _ttp_4 again at 7 s. This gives a 5 s cycle with a fixed 3 s _ttp_4 phase.
    /// </summary>
    IEnumerator TTP()
    {
        while (true)
        {
            yield return new WaitForSeconds(_ttp_Time);
            _ttp_1.SetActive(false);
            _ttp_4.SetActive(true);
            yield return new WaitForSeconds(3f);
            _ttp_4.SetActive(false);
            _ttp_1.SetActive(true);
        }
    }

    /// <summary>
    /// Flips _pizza after every _pizza_Time seconds, so by default it is lit at 2 s and dark at 4
    /// s.
    /// </summary>
    IEnumerator Pizza()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pizza_Time);

            if (_pizza.activeSelf)
            {
                _pizza.SetActive(false);
            }
            else
            {
                _pizza.SetActive(true);
            }
        }
    }

}
