/*
 * Animates the lights of a pool block at night. OnEnable sets this object's sprite from Resources,
 * switches all twelve light objects off and starts twelve coroutines, one for each object. Each
 * coroutine waits its own interval and then flips its object's active state, without end, so the
 * object is lit for one interval and dark for the next. The coroutine and handle names do not
 * follow the object numbers, so the pairing is given at each method. The handles are kept so that
 * the other branch of OnEnable can stop them.
 */
using System.Collections;
using UnityEngine;

public class LightLocationThreeUnderFour : MonoBehaviour
{
    //3-4Ночь
    [SerializeField] private GameObject _8_poolRoom;
    /*8 бассейн*/Coroutine Active8_poolRoomCoroutine;
    [SerializeField] private GameObject _pool_build_line_1;
    /// <summary>
    /// A handle is tied to an object only through the coroutine stored in it at OnEnable. For
    /// example, ActiveWindow_6Coroutine holds Window_6, which drives _pool_build_line_4.
    /// </summary>
    Coroutine ActiveCandy_2Coroutine;/*1 Окно*/
    [SerializeField] private GameObject _pool_build_line_2;
    Coroutine ActiveWindow_2Coroutine;/*2 Окно*/
    [SerializeField] private GameObject _pool_build_line_3;
    Coroutine ActiveWindow_3Coroutine;/*3 Окно*/
    [SerializeField] private GameObject _pool_build_line_4;
    Coroutine ActiveWindow_6Coroutine;/*4 Окно*/
    [SerializeField] private GameObject _pool_build_line_5;
    Coroutine ActiveWindow_7Coroutine;/*5 Окно*/
    [SerializeField] private GameObject _pool_build_line_6;
    Coroutine ActiveWindow_5Coroutine;/*6 Окно*/
    [SerializeField] private GameObject _pool_build_line_7;
    Coroutine ActiveWindow_4Coroutine;/*7 Окно*/
    [SerializeField] private GameObject _pool_build_line_8;
    Coroutine ActiveWindow_8Coroutine;/*8 Окно*/

    [SerializeField] private GameObject _pool_build_line_9;
    /// <summary>
    /// Holds Big, which drives _pool_build_line_9.
    /// </summary>
    Coroutine ActiveBigCoroutine;
    [SerializeField] private GameObject _pool_build_2;
    /*Банер 1*/Coroutine Bunner_1Coroutine;
    [SerializeField] private GameObject _police;
    Coroutine ActivePoliceCoroutine;/*Полиция*/

    /// <summary>
    /// Half-periods in seconds. Ten objects default to 2 s and the last two to 3 s, and a value set
    /// in the Inspector replaces these defaults.
    /// </summary>
    [SerializeField] private float _8_poolRoomTime = 2f;
    [SerializeField] private float _pool_build_line_1Time = 2f;
    [SerializeField] private float _pool_build_line_2_Time = 2f;
    [SerializeField] private float _pool_build_line_3_Time = 2f;
    [SerializeField] private float _pool_build_line_4_Time = 2f;
    [SerializeField] private float _pool_build_line_5_Time = 2f;
    [SerializeField] private float _pool_build_line_6_Time = 2f;
    [SerializeField] private float _pool_build_line_7_Time = 2f;
    [SerializeField] private float _pool_build_line_8_Time = 2f;
    [SerializeField] private float _pool_build_line_9_Time = 2f;
    [SerializeField] private float _pool_build_2_Time = 3f;
    [SerializeField] private float _police_Time = 3f;
   

    void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // Needs a SpriteRenderer on this object, or this line throws.
            transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_24");
            // Every object starts dark, so each one first lights after its own interval.
            _8_poolRoom.SetActive(false);
            _pool_build_line_1.SetActive(false);
            _pool_build_line_2.SetActive(false);
            _pool_build_line_3.SetActive(false);
            _pool_build_line_4.SetActive(false);
            _pool_build_line_5.SetActive(false);
            _pool_build_line_6.SetActive(false);
            _pool_build_line_7.SetActive(false);
            _pool_build_line_8.SetActive(false);
            _pool_build_line_9.SetActive(false);
            _pool_build_2.SetActive(false);
            _police.SetActive(false);

            // All twelve start in the same frame, so with the defaults the ten 2 s objects flip
            // together at 2, 4 and 6 s, and the two 3 s objects at 3 and 6 s. At 6 s the 2 s group
            // turns on for the second time while the 3 s group turns off.
            Active8_poolRoomCoroutine = StartCoroutine(PoolRoom());
            ActiveCandy_2Coroutine = StartCoroutine(Candy_2());
            ActiveWindow_2Coroutine = StartCoroutine(Window_2());
            ActiveWindow_3Coroutine = StartCoroutine(Window_3());
            ActiveWindow_6Coroutine = StartCoroutine(Window_6());
            ActiveWindow_7Coroutine = StartCoroutine(Window_7());
            ActiveWindow_5Coroutine = StartCoroutine(Window_5());
            ActiveWindow_4Coroutine = StartCoroutine(Window_4());
            ActiveWindow_8Coroutine = StartCoroutine(Window_8());
            ActiveBigCoroutine = StartCoroutine(Big());
            ActivePoliceCoroutine = StartCoroutine(Police());
            Bunner_1Coroutine = StartCoroutine(Bunner_1());
        }
        else
        {
            // Stops each stored coroutine, skipping handles that were never set.
            if (Bunner_1Coroutine != null)
            {
                StopCoroutine(Bunner_1Coroutine);
            }
            if (ActiveBigCoroutine != null)
            {
                StopCoroutine(ActiveBigCoroutine);
            }
            if (ActiveWindow_8Coroutine != null)
            {
                StopCoroutine(ActiveWindow_8Coroutine);
            }
            if (ActiveWindow_4Coroutine != null)
            {
                StopCoroutine(ActiveWindow_4Coroutine);
            }
            if (ActiveWindow_5Coroutine != null)
            {
                StopCoroutine(ActiveWindow_5Coroutine);
            }
            if (ActiveWindow_7Coroutine != null)
            {
                StopCoroutine(ActiveWindow_7Coroutine);
            }
            if (ActiveWindow_6Coroutine != null)
            {
                StopCoroutine(ActiveWindow_6Coroutine);
            }
            if (ActiveWindow_3Coroutine != null)
            {
                StopCoroutine(ActiveWindow_3Coroutine);
            }
            if (ActiveWindow_2Coroutine != null)
            {
                StopCoroutine(ActiveWindow_2Coroutine);
            }
            if (ActiveCandy_2Coroutine != null)
            {
                StopCoroutine(ActiveCandy_2Coroutine);
            }
            if (Active8_poolRoomCoroutine != null)
            {
                StopCoroutine(Active8_poolRoomCoroutine);
            }
            if (ActiveBigCoroutine != null)
            {
                StopCoroutine(ActiveBigCoroutine);
            }
            if (ActivePoliceCoroutine != null)
            {
                StopCoroutine(ActivePoliceCoroutine);
            }
        }
    }

    /// <summary>
    /// Flips _police after every _police_Time seconds, so by default it is lit at 3 s and dark at 6
    /// s.
    /// </summary>
    IEnumerator Police()
    {
        while (true)
        {
            yield return new WaitForSeconds(_police_Time);

            // activeSelf reads the object's own flag, so the flip works even while a parent is
            // inactive.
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

    /// <summary>
    /// Drives _pool_build_2 with _pool_build_2_Time. Its handle is Bunner_1Coroutine.
    /// </summary>
    IEnumerator Bunner_1()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_2_Time);

            if (_pool_build_2.activeSelf)
            {
                _pool_build_2.SetActive(false);
            }
            else
            {
                _pool_build_2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_9 with _pool_build_line_9_Time.
    /// </summary>
    IEnumerator Big()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_9_Time);

            if (_pool_build_line_9.activeSelf)
            {
                _pool_build_line_9.SetActive(false);
            }
            else
            {
                _pool_build_line_9.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_8 with _pool_build_line_8_Time.
    /// </summary>
    IEnumerator Window_8()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_8_Time);

            if (_pool_build_line_8.activeSelf)
            {
                _pool_build_line_8.SetActive(false);
            }
            else
            {
                _pool_build_line_8.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_7 with _pool_build_line_7_Time. The method number differs from the
    /// object number.
    /// </summary>
    IEnumerator Window_4()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_7_Time);

            if (_pool_build_line_7.activeSelf)
            {
                _pool_build_line_7.SetActive(false);
            }
            else
            {
                _pool_build_line_7.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_6 with _pool_build_line_6_Time.
    /// </summary>
    IEnumerator Window_5()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_6_Time);

            if (_pool_build_line_6.activeSelf)
            {
                _pool_build_line_6.SetActive(false);
            }
            else
            {
                _pool_build_line_6.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_5 with _pool_build_line_5_Time.
    /// </summary>
    IEnumerator Window_7()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_5_Time);

            if (_pool_build_line_5.activeSelf)
            {
                _pool_build_line_5.SetActive(false);
            }
            else
            {
                _pool_build_line_5.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_4 with _pool_build_line_4_Time.
    /// </summary>
    IEnumerator Window_6()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_4_Time);

            if (_pool_build_line_4.activeSelf)
            {
                _pool_build_line_4.SetActive(false);
            }
            else
            {
                _pool_build_line_4.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_3 with _pool_build_line_3_Time.
    /// </summary>
    IEnumerator Window_3()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_3_Time);

            if (_pool_build_line_3.activeSelf)
            {
                _pool_build_line_3.SetActive(false);
            }
            else
            {
                _pool_build_line_3.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_2 with _pool_build_line_2_Time.
    /// </summary>
    IEnumerator Window_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_2_Time);

            if (_pool_build_line_2.activeSelf)
            {
                _pool_build_line_2.SetActive(false);
            }
            else
            {
                _pool_build_line_2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _pool_build_line_1 with _pool_build_line_1Time.
    /// </summary>
    IEnumerator Candy_2()
    {
        while (true)
        {
            yield return new WaitForSeconds(_pool_build_line_1Time);

            if (_pool_build_line_1.activeSelf)
            {
                _pool_build_line_1.SetActive(false);
            }
            else
            {
                _pool_build_line_1.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Drives _8_poolRoom with _8_poolRoomTime.
    /// </summary>
    IEnumerator PoolRoom()
    {
        while (true)
        {
            yield return new WaitForSeconds(_8_poolRoomTime);

            if (_8_poolRoom.activeSelf)
            {
                _8_poolRoom.SetActive(false);
            }
            else
            {
                _8_poolRoom.SetActive(true);
            }
        }
    }
}
