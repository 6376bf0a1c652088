/*
 * Blinks two night signs of a Paris block. OnEnable sets this object's sprite, switches both signs
 * off and starts one toggling coroutine for each sign. It keeps the handles so that the other
 * branch can stop them.
 */
using System.Collections;
using UnityEngine;

public class LightLocationThreeUnderOne : MonoBehaviour
{
    //Ночь Париж 02
    [SerializeField] private GameObject _cocktail_2;
    [SerializeField] private GameObject _guitar_1;
    Coroutine ActiveGuitar_1Coroutine;
    Coroutine ActiveCocktail_2Coroutine;

    /// <summary>
    /// Half-periods in seconds. With both at the default 2 s, the signs light together at 2 s and
    /// go dark together at 4 s.
    /// </summary>
    [SerializeField] private float _cocktail_2_Time = 2f;
    [SerializeField] private float _guitar_1_Time = 2f;

    void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_21");
            _cocktail_2.SetActive(false);
            _guitar_1.SetActive(false);
            ActiveGuitar_1Coroutine = StartCoroutine(Guitar_1());
            ActiveCocktail_2Coroutine = StartCoroutine(Cocktail_2());
        }
        else
        {
            // Stops each stored coroutine, skipping handles that were never set.
            if (ActiveCocktail_2Coroutine != null)
            {
                StopCoroutine(ActiveCocktail_2Coroutine);
            }
            if (ActiveGuitar_1Coroutine != null)
            {
                StopCoroutine(ActiveGuitar_1Coroutine);
            }
        }
    }

    /// <summary>
    /// Flips _guitar_1 after every _guitar_1_Time seconds.
    /// </summary>
    IEnumerator Guitar_1()
    {
        while (true)
        {
            yield return new WaitForSeconds(_guitar_1_Time);

            if (_guitar_1.activeSelf)
            {
                _guitar_1.SetActive(false);
            }
            else
            {
                _guitar_1.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Flips _cocktail_2 after every _cocktail_2_Time seconds.
    /// </summary>
    IEnumerator Cocktail_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_cocktail_2_Time);

            if (_cocktail_2.activeSelf)
            {
                _cocktail_2.SetActive(false);
            }
            else
            {
                _cocktail_2.SetActive(true);
            }
        }
    }

}
