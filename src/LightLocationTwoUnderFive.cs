/*
 * Makes six scene objects blink on their own timers while this object is active. On enable it
 * swaps its own sprite for a night image loaded from Resources and hides all six objects. It then
 * starts one endless coroutine per object, and each coroutine waits its own serialized interval
 * and then flips its object's active state. The coroutine handles are kept in fields so each loop
 * can be passed to StopCoroutine.
 */
using System.Collections;
using UnityEngine;

public class LightLocationTwoUnderFive : MonoBehaviour
{
    /// <summary>
    /// Each of these must be assigned in the Inspector. OnEnable calls SetActive on all six, and an
    /// unassigned one throws there, which stops the later coroutines from starting.
    /// </summary>
    [SerializeField] private GameObject _bunner_2;
    [SerializeField] private GameObject _pizza;
    [SerializeField] private GameObject _caffe_1;
    [SerializeField] private GameObject _caffe_2;
    [SerializeField] private GameObject _billiards;
    [SerializeField] private GameObject _billiards_circle;
    
    /// <summary>
    /// Handles returned by StartCoroutine, one per blinking object. Each stays null until OnEnable
    /// first starts its loop.
    /// </summary>
    private Coroutine ActiveBunner_2Coroutine;
    private Coroutine ActivePizzaCoroutine;
    private Coroutine ActiveCaffe_1Coroutine;
    private Coroutine ActiveCaffe_2Coroutine;
    private Coroutine ActiveBilliardsCoroutine;
    private Coroutine ActiveBilliards_circleCoroutine;
    

    /// <summary>
    /// Seconds between toggles, measured with WaitForSeconds and so scaled by Time.timeScale. A
    /// full on-and-off cycle takes twice the value, so 3 gives a 6-second cycle.
    /// </summary>
    [SerializeField] private float _bunner_21Time = 3;
    [SerializeField] private float _pizza1Time = 3f;
    [SerializeField] private float _caffe_1Time = 3f;
    [SerializeField] private float _caffe_2Time = 3;
    [SerializeField] private float _billiardsTime = 3;
    [SerializeField] private float _billiards_circle1Time = 3;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // Needs a SpriteRenderer on this object. If the Resources path holds no sprite, Load
            // returns null and the renderer draws nothing.
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_15");
            // Hiding everything first gives each loop a known start, so its first flip always
            // turns its object on.
            _bunner_2.SetActive(false);
            _pizza.SetActive(false);
            _caffe_1.SetActive(false);
            _caffe_2.SetActive(false);
            _billiards.SetActive(false);
            _billiards_circle.SetActive(false);
            // All six loops begin in the same frame, so objects with equal intervals (3 seconds by
            // default) blink in step.
            ActiveBunner_2Coroutine = StartCoroutine(Bunner_2());
            ActivePizzaCoroutine = StartCoroutine(Pizza());
            ActiveCaffe_1Coroutine = StartCoroutine(Caffe_1());
            ActiveCaffe_2Coroutine = StartCoroutine(Caffe_2());
            ActiveBilliardsCoroutine = StartCoroutine(Billiards());
            ActiveBilliards_circleCoroutine = StartCoroutine(Billiards_circle());

        }
        else
        {
            if (ActiveBunner_2Coroutine != null)
            {
                StopCoroutine(ActiveBunner_2Coroutine);
            }

            if (ActivePizzaCoroutine != null)
            {
                StopCoroutine(ActivePizzaCoroutine);
            }

            if (ActiveCaffe_1Coroutine != null)
            {
                StopCoroutine(ActiveCaffe_1Coroutine);
            }

            if (ActiveCaffe_2Coroutine != null)
            {
                StopCoroutine(ActiveCaffe_2Coroutine);
            }

            if (ActiveBilliardsCoroutine != null)
            {
                StopCoroutine(ActiveBilliardsCoroutine);
            }

            if (ActiveBilliards_circleCoroutine != null)
            {
                StopCoroutine(ActiveBilliards_circleCoroutine);
            }
        }
    }

    IEnumerator Billiards_circle()
    {
        while (true)
        {
            // Trace with 3 seconds: hidden at 0, shown at 3, hidden at 6, shown at 9. The field is
            // read on every pass, so a value changed during play applies from the next wait.
            yield return new WaitForSeconds(_billiards_circle1Time);

            if (_billiards_circle.activeSelf)
            {
                _billiards_circle.SetActive(false);
            }
            else
            {
                _billiards_circle.SetActive(true);
            }
        }
    }
    
    IEnumerator Billiards()
    {
        while (true)
        {
            // Flips whatever state it finds, so if other code changes _billiards between waits,
            // the loop carries on from that state.
            yield return new WaitForSeconds(_billiardsTime);

            if (_billiards.activeSelf)
            {
                _billiards.SetActive(false);
            }
            else
            {
                _billiards.SetActive(true);
            }
        }
    }
    
    IEnumerator Caffe_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_caffe_2Time);

            if (_caffe_2.activeSelf)
            {
                _caffe_2.SetActive(false);
            }
            else
            {
                _caffe_2.SetActive(true);
            }
        }
    }
    
    IEnumerator Caffe_1()
    {
        while (true)
        {
            yield return new WaitForSeconds(_caffe_1Time);

            if (_caffe_1.activeSelf)
            {
                _caffe_1.SetActive(false);
            }
            else
            {
                _caffe_1.SetActive(true);
            }
        }
    }
    
    IEnumerator Pizza()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pizza1Time);

            if (_pizza.activeSelf)
            {
                _pizza.SetActive(false);
            }
            else
            {
                _pizza.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same wait-then-flip loop as the others, driven by _bunner_21Time.
    /// </summary>
    IEnumerator Bunner_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_bunner_21Time);

            if (_bunner_2.activeSelf)
            {
                _bunner_2.SetActive(false);
            }
            else
            {
                _bunner_2.SetActive(true);
            }
        }
    }
}
