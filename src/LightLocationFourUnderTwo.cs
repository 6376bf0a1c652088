/*
 * Animates two pairs of signs in separate looping coroutines, each pair alternating which of its
 * two objects is lit. On enable all four objects go dark and both loops start, and their handles
 * are kept so the else branch can stop them. Each pair's two times set how long each half stays
 * lit.
 */
using System.Collections;
using UnityEngine;

public class LightLocationFourUnderTwo : MonoBehaviour
{
    [SerializeField] private GameObject _billiard_1;
    [SerializeField] private GameObject _billiard_2;

    [SerializeField] private float _billiard_1_Time;
    [SerializeField] private float _billiard_2_Time;

    Coroutine ActiveBilliardCoroutine;

    [Space]
    [SerializeField] private GameObject _coctail_1;
    [SerializeField] private GameObject _coctail_2;

    [SerializeField] private float _coctail_1_Time;
    [SerializeField] private float _coctail_2_Time;

    Coroutine ActiveCoctailCoroutine;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            _billiard_1.SetActive(false);
            _billiard_2.SetActive(false);

            _coctail_1.SetActive(false);
            _coctail_2.SetActive(false);

            ActiveBilliardCoroutine = StartCoroutine(Billiard());
            ActiveCoctailCoroutine = StartCoroutine(Coctail());
        }
        else
        {
            if (ActiveBilliardCoroutine != null)
                StopCoroutine(ActiveBilliardCoroutine);

            if (ActiveCoctailCoroutine != null)
                StopCoroutine(ActiveCoctailCoroutine);
        }
    }

    /// <summary>
    /// Both signs start dark, and _billiard_2 lights after the first _billiard_1_Time; then the
    /// pair swaps after each wait. With 1 and 2 s, _billiard_2 is on at 1 s, _billiard_1 at 3 s and
    /// _billiard_2 again at 4 s. Coctail below works the same way.
    /// </summary>
    private IEnumerator Billiard()
    {
        while (true)
        {
            yield return new WaitForSeconds(_billiard_1_Time);

            _billiard_1.SetActive(false);
            _billiard_2.SetActive(true);

            yield return new WaitForSeconds(_billiard_2_Time);

            _billiard_1.SetActive(true);
            _billiard_2.SetActive(false);
        }
    }

    private IEnumerator Coctail()
    {
        while (true)
        {
            yield return new WaitForSeconds(_coctail_1_Time);

            _coctail_1.SetActive(false);
            _coctail_2.SetActive(true);

            yield return new WaitForSeconds(_coctail_2_Time);

            _coctail_1.SetActive(true);
            _coctail_2.SetActive(false);
        }
    }
}
