/*
 * Sets this object's night sprite and then runs three light loops: a blue sign and a pink sign
 * that take turns, and two signs that blink on their own timers. All four objects are switched off
 * before the loops start. The loop handles are kept so the else branch can stop them.
 */
using System.Collections;
using UnityEngine;

public class LightLocationOneUnderOne : MonoBehaviour
{
    [SerializeField]
    private float _donateTime = 3f;
    [SerializeField]
    private float _openTime = 4f;
    [SerializeField]
    private float _buildBlueTime = 5f;
    [SerializeField]
    private GameObject _donateBlue;
    [SerializeField]
    private GameObject _donatePink;
    [SerializeField]
    private GameObject _open;
    [SerializeField]
    private GameObject buildBlue;
    Coroutine ActiveDonateBlueCoroutine;
    Coroutine ActiveOpenCoroutine;
    Coroutine ActiveBuildBlueCoroutine;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_02");
            if (ProfilePlayer.GetLastOpenLevel >= 2)
            {
                gameObject.SetActive(true);
            }
        }

        // This second activeSelf check decides whether the loops are started or stopped, whatever
        // the level check above found.
        if (gameObject.activeSelf)
        {
            _donateBlue.SetActive(false);
            _donatePink.SetActive(false);
            _open.SetActive(false);
            buildBlue.SetActive(false);
            ActiveDonateBlueCoroutine = StartCoroutine(DonateBlue());
            ActiveOpenCoroutine = StartCoroutine(Open());
            ActiveBuildBlueCoroutine = StartCoroutine(BuildBlue());
        }
        else
        {
            if (ActiveDonateBlueCoroutine != null)
                StopCoroutine(ActiveDonateBlueCoroutine);

            if (ActiveOpenCoroutine != null)
                StopCoroutine(ActiveOpenCoroutine);

            if (ActiveBuildBlueCoroutine != null)
                StopCoroutine(ActiveBuildBlueCoroutine);
        }
    }

    /// <summary>
    /// Only the first wait uses _donateTime, and the blue phase lasts a fixed 3 s, after which pink
    /// stays lit for _donateTime. With the 3 s default, both are dark until 3 s, blue is lit from 3
    /// to 6 s, pink from 6 to 9 s, and blue lights again at 9 s.
    /// </summary>
    private IEnumerator DonateBlue()
    {
        while (true)
        {
            yield return new WaitForSeconds(_donateTime);
            _donatePink.SetActive(false);
            _donateBlue.SetActive(true);

            yield return new WaitForSeconds(3f);
            _donateBlue.SetActive(false);
            _donatePink.SetActive(true);
        }
    }

    /// <summary>
    /// Flips _open every _openTime (4 s by default), while BuildBlue flips buildBlue every 5 s, so
    /// each full blink lasts twice its interval.
    /// </summary>
    private IEnumerator Open()
    {
        while (true)
        {
            yield return new WaitForSeconds(_openTime);
            if (_open.activeSelf) _open.SetActive(false);
            else _open.SetActive(true);
        }
    }

    private IEnumerator BuildBlue()
    {
        while (true)
        {
            yield return new WaitForSeconds(_buildBlueTime);
            if (buildBlue.activeSelf) buildBlue.SetActive(false);
            else buildBlue.SetActive(true);
        }
    }
}
