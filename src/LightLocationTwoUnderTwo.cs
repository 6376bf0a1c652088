/*
 * Drives the night lights of one map block. On enable it sets its own sprite, shows _burg_off,
 * hides sixteen other objects and starts one endless coroutine for each of the sixteen. Each
 * coroutine waits its own serialized interval and then flips its object, so every light starts
 * dark and first appears after one interval. Nothing here turns _burg_off back off, so _burg_On
 * blinks while _burg_off stays visible.
 */
using System.Collections;
using UnityEngine;

public class LightLocationTwoUnderTwo : MonoBehaviour
{
    /// <summary>
    /// Stays active once OnEnable shows it, unlike _burg_On, which the Burg_On loop flips.
    /// </summary>
    [SerializeField] private GameObject _burg_off;
    [SerializeField] private GameObject _burg_On;
    [SerializeField] private GameObject _cocktail_1;
    [SerializeField] private GameObject _cocktail_3;
    [SerializeField] private GameObject _china_lamp;
    [SerializeField] private GameObject _pizza;
    [SerializeField] private GameObject _candy_1;
    [SerializeField] private GameObject _candy_2;
    [SerializeField] private GameObject _window_2;
    [SerializeField] private GameObject _window_3;
    [SerializeField] private GameObject _window_6;
    [SerializeField] private GameObject _window_7;
    [SerializeField] private GameObject _window_5;
    [SerializeField] private GameObject _window_4;
    [SerializeField] private GameObject _window_8;
    [SerializeField] private GameObject _big;
    [SerializeField] private GameObject _bunner_1;

    /// <summary>
    /// One StartCoroutine handle per blinking object, sixteen in all. Each is null until OnEnable
    /// assigns it.
    /// </summary>
    private Coroutine ActiveBunner_1Coroutine;
    private Coroutine ActiveBurgCoroutine;
    private Coroutine ActiveCoctail_1Coroutine;
    private Coroutine ActiveCoctail_3Coroutine;
    private Coroutine ActiveChina_lampCoroutine;
    private Coroutine ActivePizzaCoroutine;
    private Coroutine ActiveCandy_1Coroutine;
    private Coroutine ActiveCandy_2Coroutine;
    private Coroutine ActiveWindow_2Coroutine;
    private Coroutine ActiveWindow_3Coroutine;
    private Coroutine ActiveWindow_6Coroutine;
    private Coroutine ActiveWindow_7Coroutine;
    private Coroutine ActiveWindow_5Coroutine;
    private Coroutine ActiveWindow_4Coroutine;
    private Coroutine ActiveWindow_8Coroutine;
    private Coroutine ActiveBigCoroutine;
    
    /// <summary>
    /// Seconds between toggles for each object. A full on-off cycle is twice the value, so 2 means
    /// shown for 2 seconds, then hidden for 2.
    /// </summary>
    [SerializeField] private float _burg_OnTime = 2f;
    [SerializeField] private float _cocktail_1Time = 2f;
    [SerializeField] private float _cocktail_3Time = 2f;
    [SerializeField] private float _china_lampTime = 2f;
    [SerializeField] private float _pizzaTime = 2f;
    [SerializeField] private float _candy_1Time = 2f;
    [SerializeField] private float _candy_2Time = 2f;
    
    /// <summary>
    /// The window intervals share a 2-second default, so unless they are changed in the Inspector,
    /// all seven windows switch together.
    /// </summary>
    [SerializeField] private float _window_2Time = 2f;
    [SerializeField] private float _window_3Time = 2f;
    [SerializeField] private float _window_6Time = 2f;
    [SerializeField] private float _window_7Time = 2f;
    [SerializeField] private float _window_5Time = 2f;
    [SerializeField] private float _window_4Time = 2f;
    [SerializeField] private float _window_8Time = 2f;
    
    [SerializeField] private float _bigTime = 2f;
    /// <summary>
    /// This is the only 3-second default here, so _bunner_1 drifts against the 2-second lights. The
    /// 2-second loops fire at 2, 4, 6…, while this one fires at 3, 6, 9…, so they meet only every 6
    /// seconds.
    /// </summary>
    [SerializeField] private float _bunner_1Time = 3f;

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // Requires a SpriteRenderer on this object. A missing Resources asset leaves the
            // sprite null.
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_13");
            // Sets a known starting state: the off-state burger visible and all sixteen blinking
            // objects hidden, so each loop's first flip turns its object on.
            _burg_off.SetActive(true);
            _burg_On.SetActive(false);
            _cocktail_1.SetActive(false);
            _cocktail_3.SetActive(false);
            _china_lamp.SetActive(false);
            _pizza.SetActive(false);
            _candy_1.SetActive(false);
            _candy_2.SetActive(false);
            _window_2.SetActive(false);
            _window_3.SetActive(false);
            _window_6.SetActive(false);
            _window_7.SetActive(false);
            _window_5.SetActive(false);
            _window_4.SetActive(false);
            _window_8.SetActive(false);
            _big.SetActive(false);
            _bunner_1.SetActive(false);

            // All loops begin in this frame, and each first fires after its own interval. That
            // interval is read again on every pass, so Inspector changes made during play take
            // effect at the next wait.
            ActiveBurgCoroutine = StartCoroutine(Burg_On());
            ActiveCoctail_1Coroutine = StartCoroutine(Cocktail_1());
            ActiveCoctail_3Coroutine = StartCoroutine(Cocktail_3());
            ActiveChina_lampCoroutine = StartCoroutine(China_lamp());
            ActiveCandy_1Coroutine = StartCoroutine(Candy_1());
            ActiveCandy_2Coroutine = StartCoroutine(Candy_2());
            ActivePizzaCoroutine = StartCoroutine(Pizza());
            ActiveWindow_2Coroutine = StartCoroutine(Window_2());
            ActiveWindow_3Coroutine = StartCoroutine(Window_3());
            ActiveWindow_6Coroutine = StartCoroutine(Window_6());
            ActiveWindow_7Coroutine = StartCoroutine(Window_7());
            ActiveWindow_5Coroutine = StartCoroutine(Window_5());
            ActiveWindow_4Coroutine = StartCoroutine(Window_4());
            ActiveWindow_8Coroutine = StartCoroutine(Window_8());
            ActiveBigCoroutine = StartCoroutine(Big());
            ActiveBunner_1Coroutine = StartCoroutine(Bunner_1());
        }
        else
        {
            if (ActiveBunner_1Coroutine != null)
            {
                StopCoroutine(ActiveBunner_1Coroutine);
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

            if (ActiveCandy_1Coroutine != null)
            {
                StopCoroutine(ActiveCandy_1Coroutine);
            }

            if (ActiveChina_lampCoroutine != null)
            {
                StopCoroutine(ActiveChina_lampCoroutine);
            }

            if (ActiveCoctail_3Coroutine != null)
            {
                StopCoroutine(ActiveCoctail_3Coroutine);
            }

            if (ActiveCoctail_1Coroutine != null)
            {
                StopCoroutine(ActiveCoctail_1Coroutine);
            }

            if (ActiveBurgCoroutine != null)
            {
                StopCoroutine(ActiveBurgCoroutine);
            }
        }
    }

    IEnumerator Bunner_1()
    {
        while (true)
        {
            // Trace with 3 seconds: _bunner_1 is shown at 3, hidden at 6 and shown at 9.
            yield return new WaitForSeconds(_bunner_1Time);

            if (_bunner_1.activeSelf)
            {
                _bunner_1.SetActive(false);
            }
            else
            {
                _bunner_1.SetActive(true);
            }
        }
    }
    
    IEnumerator Big()
    {
        while (true)
        {
            // Toggles by reading activeSelf, so if other code changes _big between waits, the loop
            // simply flips whatever state it finds.
            yield return new WaitForSeconds(_bigTime);

            if (_big.activeSelf)
            {
                _big.SetActive(false);
            }
            else
            {
                _big.SetActive(true);
            }
        }
    }
    
    IEnumerator Window_8()
    {
        while (true)
        {
            // The seven window loops differ only in their object and interval field, so any change
            // to the pattern has to be repeated in all of them.
            yield return new WaitForSeconds(_window_8Time);

            if (_window_8.activeSelf)
            {
                _window_8.SetActive(false);
            }
            else
            {
                _window_8.SetActive(true);
            }
        }
    }

    IEnumerator Window_4()
    {
        while (true)
        {
            yield return new WaitForSeconds(_window_4Time);

            if (_window_4.activeSelf)
            {
                _window_4.SetActive(false);
            }
            else
            {
                _window_4.SetActive(true);
            }
        }
    }

    IEnumerator Window_5()
    {
        while (true)
        {
            // With 2 seconds, _window_5 is shown at 2, 6, 10… and hidden at 4, 8, 12….
            yield return new WaitForSeconds(_window_5Time);

            if (_window_5.activeSelf)
            {
                _window_5.SetActive(false);
            }
            else
            {
                _window_5.SetActive(true);
            }
        }
    }
    
    IEnumerator Window_7()
    {
        while (true)
        {
            yield return new WaitForSeconds(_window_7Time);

            if (_window_7.activeSelf)
            {
                _window_7.SetActive(false);
            }
            else
            {
                _window_7.SetActive(true);
            }
        }
    }
    
    IEnumerator Window_6()
    {
        while (true)
        {
            yield return new WaitForSeconds(_window_6Time);

            if (_window_6.activeSelf)
            {
                _window_6.SetActive(false);
            }
            else
            {
                _window_6.SetActive(true);
            }
        }
    }
    
    IEnumerator Window_3()
    {
        while (true)
        {
            yield return new WaitForSeconds(_window_3Time);

            if (_window_3.activeSelf)
            {
                _window_3.SetActive(false);
            }
            else
            {
                _window_3.SetActive(true);
            }
        }
    }

    IEnumerator Window_2()
    {
        while (true)
        {
            // Same rule for _window_2; giving it a different interval is the only way to break it
            // out of step with the other windows.
            yield return new WaitForSeconds(_window_2Time);

            if (_window_2.activeSelf)
            {
                _window_2.SetActive(false);
            }
            else
            {
                _window_2.SetActive(true);
            }
        }
    }
    
    IEnumerator Candy_2()
    {
        while (true)
        {
            // Candy_1 and Candy_2 stay in step unless their intervals differ. For example, 2 and 4
            // would keep _candy_2 unchanged through every other flip of _candy_1.
            yield return new WaitForSeconds(_candy_2Time);

            if (_candy_2.activeSelf)
            {
                _candy_2.SetActive(false);
            }
            else
            {
                _candy_2.SetActive(true);
            }
        }
    }

    IEnumerator Candy_1()
    {
        while (true)
        {
            yield return new WaitForSeconds(_candy_1Time);

            if (_candy_1.activeSelf)
            {
                _candy_1.SetActive(false);
            }
            else
            {
                _candy_1.SetActive(true);
            }
        }
    }
    
    IEnumerator Pizza()
    {
        while (true)
        {
            // _pizzaTime is read on each pass, so a value changed during play applies from the
            // next wait.
            yield return new WaitForSeconds(_pizzaTime);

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
    
    IEnumerator China_lamp()
    {
        while (true)
        {
            // With its 2-second default, China_lamp matches the windows and candies.
            yield return new WaitForSeconds(_china_lampTime);

            if (_china_lamp.activeSelf)
            {
                _china_lamp.SetActive(false);
            }
            else
            {
                _china_lamp.SetActive(true);
            }
        }
    }

    IEnumerator Burg_On()
    {
        while (true)
        {
            // Only _burg_On flips, so the view alternates between _burg_off alone and _burg_off
            // together with _burg_On, every 2 seconds by default.
            yield return new WaitForSeconds(_burg_OnTime);

            if (_burg_On.activeSelf)
            {
                _burg_On.SetActive(false);
            }
            else
            {
                _burg_On.SetActive(true);
            }
        }
    }
    
    IEnumerator Cocktail_1()
    {
        while (true)
        {
            // Cocktail_1 and Cocktail_3 have separate intervals. Setting them to 2 and 3, for
            // example, makes them flip together only every 6 seconds.
            yield return new WaitForSeconds(_cocktail_1Time);

            if (_cocktail_1.activeSelf)
            {
                _cocktail_1.SetActive(false);
            }
            else
            {
                _cocktail_1.SetActive(true);
            }
        }
    }
    
    IEnumerator Cocktail_3()
    {
        while (true)
        {
            yield return new WaitForSeconds(_cocktail_3Time);

            if (_cocktail_3.activeSelf)
            {
                _cocktail_3.SetActive(false);
            }
            else
            {
                _cocktail_3.SetActive(true);
            }
        }
    }

}
