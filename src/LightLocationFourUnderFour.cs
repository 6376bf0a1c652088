/*
 * Drives three independent looping light animations: two signs that swap, three signs that blink
 * in unison, and four signs that light one by one and then clear together. On enable every sign is
 * switched off before one coroutine per group starts, so each loop begins from dark. The coroutine
 * handles are kept so the loops can be stopped. The groups share no state or timing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LightLocationFourUnderFour : MonoBehaviour
{
    [SerializeField] private GameObject _china_1;
    [SerializeField] private GameObject _china_2;
    [SerializeField] private float _china_1_Time;
    [SerializeField] private float _china_2_Time;

    Coroutine ActiveChina;

    [Space]
    [SerializeField] private GameObject _dragon_1;
    [SerializeField] private GameObject _dragon_2;
    [SerializeField] private GameObject _dragon_3;
    [SerializeField] private float _dragon_Time;

    Coroutine ActiveDragon;

    [Space]
    [SerializeField] private GameObject _canteen_1;
    [SerializeField] private GameObject _canteen_2;
    [SerializeField] private GameObject _canteen_3;
    [SerializeField] private GameObject _canteen_4;
    [SerializeField] private float _canteen_Time;

    Coroutine ActiveCanteen;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            _china_1.SetActive(false);
            _china_2.SetActive(false);

            _dragon_1.SetActive(false);
            _dragon_2.SetActive(false);
            _dragon_3.SetActive(false);

            _canteen_1.SetActive(false);
            _canteen_2.SetActive(false);
            _canteen_3.SetActive(false);
            _canteen_4.SetActive(false);

            // Starting only after every sign is off matters for Dragon, which flips each sign from
            // its current state, so signs that started in mixed states would stay mixed.
            ActiveChina = StartCoroutine(China());
            ActiveDragon = StartCoroutine(Dragon());
            ActiveCanteen = StartCoroutine(Canteen());
        }
        else
        {
            if (ActiveChina != null)
                StopCoroutine(ActiveChina);

            if (ActiveDragon != null)
                StopCoroutine(ActiveDragon);

            if (ActiveCanteen != null)
                StopCoroutine(ActiveCanteen);
        }
    }

    /// <summary>
    /// Lights four signs one by one, each after _canteen_Time, then waits once more and turns all
    /// four off, so each pass lights them up again from dark.
    /// </summary>
    private IEnumerator Canteen()
    {
        // With _canteen_Time = 1, the signs light at 1, 2, 3 and 4 seconds and all go dark at 5,
        // so one pass takes five intervals.
        while (true)
        {
            yield return new WaitForSeconds(_canteen_Time);
            _canteen_1.SetActive(true);

            yield return new WaitForSeconds(_canteen_Time);
            _canteen_2.SetActive(true);

            yield return new WaitForSeconds(_canteen_Time);
            _canteen_3.SetActive(true);

            yield return new WaitForSeconds(_canteen_Time);
            _canteen_4.SetActive(true);

            yield return new WaitForSeconds(_canteen_Time);
            _canteen_1.SetActive(false);
            _canteen_2.SetActive(false);
            _canteen_3.SetActive(false);
            _canteen_4.SetActive(false);
        }
    }

    /// <summary>
    /// Flips all three signs every _dragon_Time, so one full on-off cycle takes two intervals.
    /// </summary>
    private IEnumerator Dragon()
    {
        while (true)
        {
            yield return new WaitForSeconds(_dragon_Time);

            if (_dragon_1.activeSelf)
            {
                _dragon_1.SetActive(false);
            }
            else
            {
                _dragon_1.SetActive(true);
            }

            if (_dragon_2.activeSelf)
            {
                _dragon_2.SetActive(false);
            }
            else
            {
                _dragon_2.SetActive(true);
            }

            if (_dragon_3.activeSelf)
            {
                _dragon_3.SetActive(false);
            }
            else
            {
                _dragon_3.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swaps the two signs after each wait, and both stay dark for the first _china_1_Time. With
    /// times of 2 and 1, _china_2 lights at 2 s, _china_1 takes over at 3 s and _china_2 lights
    /// again at 5 s, so _china_1_Time is how long _china_1 stays lit.
    /// </summary>
    private IEnumerator China()
    {
        while (true)
        {
            yield return new WaitForSeconds(_china_1_Time);
            _china_1.SetActive(false);
            _china_2.SetActive(true);

            yield return new WaitForSeconds(_china_2_Time);
            _china_1.SetActive(true);
            _china_2.SetActive(false);
        }
    }
}
