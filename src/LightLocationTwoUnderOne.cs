/*
 * Switches this object and _under_3 to night sprites when enabled and shows the bridge. It then
 * runs one loop that flips the police object every _policeTime seconds, starting from hidden.
 */
using System.Collections;
using UnityEngine;

public class LightLocationTwoUnderOne : MonoBehaviour
{
    [SerializeField] private GameObject _under_3;
    [SerializeField] private GameObject _bridge;
    [SerializeField] private GameObject _police;
    
    private Coroutine ActivePoliceCoroutine;

    [SerializeField] private float _bridgeTime = 2f;
    [SerializeField] private float _policeTime = 3f;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // Changes another object's renderer as well as its own, so _under_3 must be assigned
            // and must carry a SpriteRenderer.
            _under_3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_12");
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_11");
            _bridge.SetActive(true);
            _police.SetActive(false);
            // The handle is kept so this loop can be passed to StopCoroutine.
            ActivePoliceCoroutine = StartCoroutine(Police());
        }
        else
        {
            if (ActivePoliceCoroutine != null)
            {
                StopCoroutine(ActivePoliceCoroutine);
            }
        }
    }

    IEnumerator Bridge()
    {
        while (true)
        {
            yield return new WaitForSeconds(_bridgeTime);

            if (_bridge.activeSelf)
            {
                _bridge.SetActive(false);
            }
            else
            {
                _bridge.SetActive(true);
            }
        }
    }
    
    IEnumerator Police()
    {
        while (true)
        {
            // With the 3-second default, police is hidden until 3, shown from 3 to 6, hidden from
            // 6 to 9, and so on.
            yield return new WaitForSeconds(_policeTime);

            if (_police.activeSelf)
            {
                _police.SetActive(false);
            }
            else
            {
                _police.SetActive(true);
            }
        }
    }
}
