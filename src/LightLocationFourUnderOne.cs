/*
 * Animates four lit signs at one location with independent looping coroutines: one pair whose two
 * signs swap, and three single signs that each blink on a timer of their own. On enable every sign
 * is switched off and each loop is started, and the handles are stored so the else branch can stop
 * them. Each loop reads only its own object and interval, so changing one timing leaves the others
 * unaffected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightLocationFourUnderOne : MonoBehaviour
{
    [SerializeField] private GameObject _build_1;
    [SerializeField] private GameObject _build_2;
    [SerializeField] private float _build_2_Time;
    [SerializeField] private float _build_1_Time;
    Coroutine ActiveBuildCoroutine;

    [Space]
    [SerializeField] private GameObject _caffe;
    [SerializeField] private float _caffe_Time;
    Coroutine ActiveCaffeCoroutine;

    [Space]
    [SerializeField] private GameObject _paris;
    [SerializeField] private float _paris_Time;
    Coroutine ActiveParisCoroutine;

    [Space]
    [SerializeField] private GameObject _salon_caffe;
    [SerializeField] private float _salon_caffe_Time;
    Coroutine ActiveSalonCoffeCoroutine;


    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            _build_1.SetActive(false);
            _build_2.SetActive(false);

            _caffe.SetActive(false);
            _paris.SetActive(false);
            _salon_caffe.SetActive(false);

            ActiveBuildCoroutine = StartCoroutine(ActiveBuild());
            ActiveCaffeCoroutine = StartCoroutine(Caffe());
            ActiveParisCoroutine = StartCoroutine(Paris());
            ActiveSalonCoffeCoroutine = StartCoroutine(SalonCoffe());
        }
        else
        {
            if (ActiveBuildCoroutine != null)
                StopCoroutine(ActiveBuildCoroutine);

            if (ActiveCaffeCoroutine != null)
                StopCoroutine(ActiveCaffeCoroutine);

            if (ActiveParisCoroutine != null)
                StopCoroutine(ActiveParisCoroutine);

            if (ActiveSalonCoffeCoroutine != null)
                StopCoroutine(ActiveSalonCoffeCoroutine);
        }
    }

    /// <summary>
    /// Flips _salon_caffe every _salon_caffe_Time seconds, and Paris and Caffe below follow the
    /// same pattern. With 2 s, the sign lights at 2 s and goes dark at 4 s, so one blink takes
    /// twice the interval.
    /// </summary>
    private IEnumerator SalonCoffe()
    {
        while (true)
        {
            yield return new WaitForSeconds(_salon_caffe_Time);
            if (_salon_caffe.activeSelf)
            {
                _salon_caffe.SetActive(false);
            }
            else
            {
                _salon_caffe.SetActive(true);
            }
        }
    }

    private IEnumerator Paris()
    {
        while (true)
        {
            yield return new WaitForSeconds(_paris_Time);
            if (_paris.activeSelf)
            {
                _paris.SetActive(false);
            }
            else
            {
                _paris.SetActive(true);
            }
        }
    }

    private IEnumerator Caffe()
    {
        while (true)
        {
            yield return new WaitForSeconds(_caffe_Time);
            if (_caffe.activeSelf)
            {
                _caffe.SetActive(false);
            }
            else
            {
                _caffe.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Alternates _build_1 and _build_2: after _build_1_Time the second lights and the first goes
    /// dark, and after _build_2_Time they swap back. Both are dark until the first swap because
    /// OnEnable turned them off, and after that exactly one is lit at a time.
    /// </summary>
    private IEnumerator ActiveBuild()
    {
        while (true)
        {
            yield return new WaitForSeconds(_build_1_Time);
            _build_1.SetActive(false);
            _build_2.SetActive(true);

            yield return new WaitForSeconds(_build_2_Time);
            _build_1.SetActive(true);
            _build_2.SetActive(false);
        }
    }
}
