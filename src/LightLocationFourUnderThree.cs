/*
 * Runs five independent looping light animations for one location: two pairs of signs that take
 * turns being lit, and three single signs that blink. On enable every sign is switched off and one
 * coroutine per group is started. The handles are kept so the else branch can stop the loops, and
 * the order in which they stop does not matter because the loops share no state. Each loop touches
 * only its own objects and intervals.
 */
using System.Collections;
using UnityEngine;

public class LightLocationFourUnderThree : MonoBehaviour
{
    [SerializeField] private GameObject _billiard2_2;
    [SerializeField] private GameObject _billiard2_3;
    [SerializeField] private float _billiard2_2_Time;
    [SerializeField] private float _billiard2_3_Time;

    Coroutine ActiveBilliardCoroutine;

    [Space]
    [SerializeField] private GameObject _cowboy;
    [SerializeField] private float _cowboy_Time;
    Coroutine ActiveCowboyCoroutine;

    [Space]
    [SerializeField] private GameObject _coctail_club_1;
    [SerializeField] private float _coctail_club_Time_1;

    [SerializeField] private GameObject _coctail_club_2;
    [SerializeField] private float _coctail_club_Time_2;

    Coroutine ActiveCoctailCoroutine;

    [Space]
    [SerializeField] private GameObject _taco_0;
    [SerializeField] private float _taco_0_Time;
    Coroutine ActiveTacoCoroutine;

    [Space]
    [SerializeField] private GameObject _cheboritto;
    [SerializeField] private float _cheborittoTime;
    Coroutine ActiveCheborittoCoroutine;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            _billiard2_2.SetActive(false);
            _billiard2_3.SetActive(false);

            _cowboy.SetActive(false);

            _coctail_club_1.SetActive(false);
            _coctail_club_2.SetActive(false);

            _taco_0.SetActive(false);

            _cheboritto.SetActive(false);

            ActiveBilliardCoroutine = StartCoroutine(ActiveBilliard());
            ActiveCowboyCoroutine = StartCoroutine(Cowboy());
            ActiveCoctailCoroutine = StartCoroutine(ActiveCoctail());
            ActiveTacoCoroutine = StartCoroutine(ActiveTaco());
            ActiveCheborittoCoroutine = StartCoroutine(Cheboritto());
        }
        else
        {
            if (ActiveCheborittoCoroutine != null)
                StopCoroutine(ActiveCheborittoCoroutine);

            if (ActiveTacoCoroutine != null)
                StopCoroutine(ActiveTacoCoroutine);

            if (ActiveCoctailCoroutine != null)
                StopCoroutine(ActiveCoctailCoroutine);

            if (ActiveCowboyCoroutine != null)
                StopCoroutine(ActiveCowboyCoroutine);

            if (ActiveBilliardCoroutine != null)
                StopCoroutine(ActiveBilliardCoroutine);
        }
    }

    /// <summary>
    /// Unlike the toggle loops, this one switches _taco_0 off and then on, with a wait of
    /// _taco_0_Time before each step. The first step switches off a sign that is already dark, so
    /// it first lights after two intervals: with 1 s, it is on at 2 s, off at 3 s and on again at 4
    /// s.
    /// </summary>
    private IEnumerator ActiveTaco()
    {
        while (true)
        {
            yield return new WaitForSeconds(_taco_0_Time);

            _taco_0.SetActive(false);

            yield return new WaitForSeconds(_taco_0_Time);

            _taco_0.SetActive(true);
        }
    }

    /// <summary>
    /// Flips _cheboritto every _cheborittoTime, and Cowboy below uses the same pattern, so a full
    /// blink takes two intervals.
    /// </summary>
    private IEnumerator Cheboritto()
    {
        while (true)
        {
            yield return new WaitForSeconds(_cheborittoTime);

            if (_cheboritto.activeSelf)
            {
                _cheboritto.SetActive(false);
            }
            else
            {
                _cheboritto.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swaps the two cocktail signs: _coctail_club_2 lights after _coctail_club_Time_1, and
    /// _coctail_club_1 takes over after _coctail_club_Time_2. Both are dark until the first swap,
    /// and after that one is lit at a time.
    /// </summary>
    private IEnumerator ActiveCoctail()
    {
        while (true)
        {
            yield return new WaitForSeconds(_coctail_club_Time_1);

            _coctail_club_1.SetActive(false);
            _coctail_club_2.SetActive(true);

            yield return new WaitForSeconds(_coctail_club_Time_2);

            _coctail_club_1.SetActive(true);
            _coctail_club_2.SetActive(false);
        }
    }

    private IEnumerator Cowboy()
    {
        while (true)
        {
            yield return new WaitForSeconds(_cowboy_Time);

            if (_cowboy.activeSelf)
            {
                _cowboy.SetActive(false);
            }
            else
            {
                _cowboy.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same swap for the billiard pair. With times of 2 and 3, _billiard2_3 lights at 2 s,
    /// _billiard2_2 at 5 s and _billiard2_3 again at 7 s.
    /// </summary>
    private IEnumerator ActiveBilliard()
    {
        while (true)
        {
            yield return new WaitForSeconds(_billiard2_2_Time);

            _billiard2_2.SetActive(false);
            _billiard2_3.SetActive(true);

            yield return new WaitForSeconds(_billiard2_3_Time);

            _billiard2_2.SetActive(true);
            _billiard2_3.SetActive(false);
        }
    }
}
