/*
 * On enable, replaces this object's sprite with one loaded from Resources and starts a loop that
 * blinks _gas every _gasTime seconds; the else branch stops that loop.
 */
using System.Collections;
using UnityEngine;

public class LightLocationOneUnderFive : MonoBehaviour
{
    [SerializeField]
    private float _gasTime = 3.5f;
    [SerializeField]
    private GameObject _gas;
    Coroutine ActiveGasCoroutine;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // Needs a SpriteRenderer on this object. Resources.Load returns null when no sprite
            // exists at the path.
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_06");
            _gas.SetActive(false);
            ActiveGasCoroutine = StartCoroutine(Gas());
        }
        else
        {
            if (ActiveGasCoroutine != null)
                StopCoroutine(ActiveGasCoroutine);
        }
    }

    private IEnumerator Gas()
    {
        while (true)
        {
            // With the 3.5 s default, _gas lights at 3.5 s and goes dark at 7 s.
            yield return new WaitForSeconds(_gasTime);
            if (_gas.activeSelf) _gas.SetActive(false);
            else _gas.SetActive(true);
        }
    }
}
