/*
 * Animates three objects while this object is active. It switches its own sprite to a night image
 * and hides all three objects. A guitar loop then flips one object on and off, and a hot-dog loop
 * alternates two objects so that at most one of them is shown at a time.
 */
using System.Collections;
using UnityEngine;

public class LightLocationTwoUnderFour : MonoBehaviour
{
    [SerializeField] private GameObject _guitar;
    [SerializeField] private GameObject _hotDog_1;
    [SerializeField] private GameObject _hotDog_2;

    /// <summary>
    /// StartCoroutine handles, null until OnEnable starts the loops.
    /// </summary>
    private Coroutine ActiveGuitarCoroutine;
    private Coroutine ActiveHot_dogCoroutine;
    
    [SerializeField] private float _guitarTime = 2f;
    [SerializeField] private float _hotDog_1Time = 3f;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_14");
            _hotDog_1.SetActive(false);
            _hotDog_2.SetActive(false);
            _guitar.SetActive(false);
            ActiveGuitarCoroutine = StartCoroutine(Guitar());
            ActiveHot_dogCoroutine = StartCoroutine(HotDog());
        }
        else
        {
            if (ActiveGuitarCoroutine != null)
            {
                StopCoroutine(ActiveGuitarCoroutine);
            }

            if (ActiveHot_dogCoroutine != null)
            {
                StopCoroutine(ActiveHot_dogCoroutine);
            }
        }
    }

    IEnumerator HotDog()
    {
        while (true)
        {
            // Only this first wait is configurable; the second wait is a fixed 3 seconds. With the
            // defaults, both objects are hidden until 3s, _hotDog_2 is shown from 3 to 6s and
            // _hotDog_1 from 6 to 9s, and the pattern then repeats every 6 seconds.
            yield return new WaitForSeconds(_hotDog_1Time);

            _hotDog_1.SetActive(false);
            _hotDog_2.SetActive(true);

            yield return new WaitForSeconds(3);

            _hotDog_2.SetActive(false);
            _hotDog_1.SetActive(true);
        }
    }
    
    IEnumerator Guitar()
    {
        while (true)
        {
            // With 2 seconds, the guitar appears at 2, hides at 4, and repeats every 4 seconds.
            yield return new WaitForSeconds(_guitarTime);

            if (_guitar.activeSelf)
            {
                _guitar.SetActive(false);
            }
            else
            {
                _guitar.SetActive(true);
            }
        }
    }
}
