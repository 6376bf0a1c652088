/*
 * Blinks three signs, each on its own timer, by toggling each one's active state in a separate
 * looping coroutine. On enable all three are switched off and the loops are started, and the
 * handles are stored so the else branch can stop them. The loops share nothing, so with different
 * intervals the signs drift in and out of step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightLocationFourUnderSix : MonoBehaviour
{
    [SerializeField] private GameObject _casino_2;
    [SerializeField] private float _casino_2_Time;
    Coroutine ActivCasino_2;

    [Space]
    [SerializeField] private GameObject _casino_3;
    [SerializeField] private float _casino_3_Time;
    Coroutine ActivCasino_3;

    [Space]
    [SerializeField] private GameObject _casino_4;
    [SerializeField] private float _casino_4_Time;
    Coroutine ActivCasino_4;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            _casino_2.SetActive(false);
            _casino_3.SetActive(false);
            _casino_4.SetActive(false);

            ActivCasino_2 = StartCoroutine(Casino_2());
            ActivCasino_3 = StartCoroutine(Casino_3());
            ActivCasino_4 = StartCoroutine(Casino_4());
        }
        else
        {
            if (ActivCasino_2 != null)
                StopCoroutine(ActivCasino_2);

            if (ActivCasino_3 != null)
                StopCoroutine(ActivCasino_3);

            if (ActivCasino_4 != null)
                StopCoroutine(ActivCasino_4);
        }
    }

    /// <summary>
    /// Waits _casino_4_Time and then flips the sign, and Casino_3 and Casino_2 do the same with
    /// their own object and interval. With 1.5 s, the sign lights at 1.5 s and goes dark at 3 s, a
    /// full blink of 3 s.
    /// </summary>
    private IEnumerator Casino_4()
    {
        while (true)
        {
            yield return new WaitForSeconds(_casino_4_Time);
            if (_casino_4.activeSelf)
            {
                _casino_4.SetActive(false);
            }
            else
            {
                _casino_4.SetActive(true);
            }
        }
    }

    private IEnumerator Casino_3()
    {
        while (true)
        {
            yield return new WaitForSeconds(_casino_3_Time);
            if (_casino_3.activeSelf)
            {
                _casino_3.SetActive(false);
            }
            else
            {
                _casino_3.SetActive(true);
            }
        }
    }

    private IEnumerator Casino_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_casino_2_Time);
            if (_casino_2.activeSelf)
            {
                _casino_2.SetActive(false);
            }
            else
            {
                _casino_2.SetActive(true);
            }
        }
    }
}
