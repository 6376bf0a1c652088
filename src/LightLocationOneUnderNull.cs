/*
 * Sets this object's night sprite and then drives three arrows in a relay. Each step flips one
 * arrow, waits that arrow's time, and starts a new coroutine for the next arrow, running from the
 * third back to the first. Only ArrowOne is started on enable, and the rest of the chain starts
 * itself. Each handle field is overwritten with the newest step for its arrow, and those newest
 * steps are what the else branch stops.
 */
using System.Collections;
using UnityEngine;

public class LightLocationOneUnderNull : MonoBehaviour
{
    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_01");

            _arrow_1.SetActive(false);
            _arrow_2.SetActive(false);
            _arrow_3.SetActive(false);

            ArrowOneCoroutine = StartCoroutine(ArrowOne());
        }
        else
        {
            if (ArrowOneCoroutine != null)
                StopCoroutine(ArrowOneCoroutine);

            if (ArrowTwoCoroutine != null)
                StopCoroutine(ArrowTwoCoroutine);

            if (ArrowThreeCoroutine != null)
                StopCoroutine(ArrowThreeCoroutine);
        }
    }

    [SerializeField] private float _arrow_1_Time;
    [SerializeField] private float _arrow_2_Time;
    [SerializeField] private float _arrow_3_Time;

    [SerializeField] private GameObject _arrow_1;
    [SerializeField] private GameObject _arrow_2;
    [SerializeField] private GameObject _arrow_3;

    Coroutine ArrowOneCoroutine;
    Coroutine ArrowTwoCoroutine;
    Coroutine ArrowThreeCoroutine;

    /// <summary>
    /// Closes the loop: after flipping _arrow_3 and waiting, it restarts ArrowOne and the relay
    /// runs again.
    /// </summary>
    private IEnumerator ArrowThree()
    {
        if (_arrow_3.activeSelf)
        {
            _arrow_3.SetActive(false);
            yield return new WaitForSeconds(_arrow_3_Time);
            ArrowOneCoroutine = StartCoroutine(ArrowOne());
        }
        else
        {
            _arrow_3.SetActive(true);
            yield return new WaitForSeconds(_arrow_3_Time);
            ArrowOneCoroutine = StartCoroutine(ArrowOne());
        }
    }

    private IEnumerator ArrowTwo()
    {
        if (_arrow_2.activeSelf)
        {
            _arrow_2.SetActive(false);
            yield return new WaitForSeconds(_arrow_2_Time);
            ArrowThreeCoroutine = StartCoroutine(ArrowThree());
        }
        else
        {
            _arrow_2.SetActive(true);
            yield return new WaitForSeconds(_arrow_2_Time);
            ArrowThreeCoroutine = StartCoroutine(ArrowThree());
        }
    }

    /// <summary>
    /// Flips _arrow_1 at once, with no wait first, then waits _arrow_1_Time and starts ArrowTwo;
    /// the two branches differ only in the flip. With all times at 1 s, the arrows light at 0, 1
    /// and 2 s and go dark at 3, 4 and 5 s, so a full cycle takes 6 s.
    /// </summary>
    private IEnumerator ArrowOne()
    {
        if (_arrow_1.activeSelf)
        {
            _arrow_1.SetActive(false);
            yield return new WaitForSeconds(_arrow_1_Time);
            ArrowTwoCoroutine = StartCoroutine(ArrowTwo());
        }
        else
        {
            _arrow_1.SetActive(true);
            yield return new WaitForSeconds(_arrow_1_Time);
            ArrowTwoCoroutine = StartCoroutine(ArrowTwo());
        }
    }
}
