/*
 * Blinks the _pape object: each enable hides it and starts a loop that flips its active state
 * every _pape_Time seconds, so it first appears after one interval.
 */
using System.Collections;
using UnityEngine;

public class LightLocationFourUnderFive : MonoBehaviour {
    [SerializeField]
    private GameObject _pape;
    [SerializeField]
    private float _pape_Time;
    Coroutine ActivePape;
    /// <summary>
    /// The running coroutine is kept in ActivePape so it can be stopped.
    /// </summary>
    private void OnEnable() {
        if (gameObject.activeSelf) {
            _pape.SetActive(false);
            ActivePape = StartCoroutine(Pape());
        }
        else {
            if (ActivePape != null)
                StopCoroutine(ActivePape);
        }

    }
    IEnumerator Pape() {
        while (true) {
            yield return new WaitForSeconds(_pape_Time);
            if (_pape.activeSelf) {
                _pape.SetActive(false);
            }
            else {
                _pape.SetActive(true);
            }
        }
    }
}
