/*
 * Runs two separate lanes of cars on a highway block. OnEnable sets this object's sprite and calls
 * ActiveFront and ActiveRear. Each of these rewinds its six cars and starts a coroutine that
 * enables the cars' Animators one by one after set waits, holds for 15 s and then calls its Active
 * method again, so the round repeats. Each lane keeps its own coroutine handle so that the other
 * branch of OnEnable can stop it.
 */
using System.Collections;
using UnityEngine;

public class LightLocationThreeUnderNull : MonoBehaviour
{
    //3-0Ночь Трасса
    [SerializeField] private GameObject _car_1_Front;
    /// <summary>
    /// Handle of the running Front round. ActiveFront replaces it at the start of every round.
    /// </summary>
    Coroutine DriveCoroutineFront;
    [SerializeField] private GameObject _car_1_Rear;
    Coroutine DriveCoroutineRear;
    [SerializeField] private GameObject _car_2_Rear;
    [SerializeField] private GameObject _car_2_Front;
    [SerializeField] private GameObject _car_3_Rear;
    [SerializeField] private GameObject _car_3_Front;
    [SerializeField] private GameObject _car_4_Rear;
    [SerializeField] private GameObject _car_4_Front;
    [SerializeField] private GameObject _car_5_Rear;
    [SerializeField] private GameObject _car_5_Front;
    [SerializeField] private GameObject _car_6_Rear;
    [SerializeField] private GameObject _car_6_Front;


    /// <summary>
    /// Each value is a wait between one car and the next, not a time counted from the start of the
    /// round. A value set in the Inspector replaces these defaults.
    /// </summary>
    [SerializeField] private float _car_1_Front_Time = 2f;
    [SerializeField] private float _car_1_Rear_Time = 4f;
    [SerializeField] private float _car_2_Front_Time = 6f;
    [SerializeField] private float _car_2_Rear_Time = 8f;
    [SerializeField] private float _car_3_Front_Time = 10f;
    [SerializeField] private float _car_3_Rear_Time = 12f;
    [SerializeField] private float _car_4_Front_Time = 14f;
    [SerializeField] private float _car_4_Rear_Time = 16f;
    [SerializeField] private float _car_5_Front_Time = 18f;
    [SerializeField] private float _car_5_Rear_Time = 20f;
    [SerializeField] private float _car_6_Front_Time = 22f;
    [SerializeField] private float _car_6_Rear_Time = 24f;

    void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            // The cars are reset before both lines start, so cars started before a disable wait
            // for their turn again.
            transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/highway");
            ActiveFront();
            ActiveRear();
        }
        else
        {
            // Stops the current round of both lanes. A null handle means that lane was never
            // started.
            if (DriveCoroutineFront != null)
            {
                StopCoroutine(DriveCoroutineFront);
            }
            if (DriveCoroutineRear != null)
            {
                StopCoroutine(DriveCoroutineRear);
            }
        }
    }

    /// <summary>
    /// With the defaults, each wait adds to the last, so the front cars start at 2, 8, 18, 32, 50
    /// and 72 s, and the round ends at 72 + 15 = 87 s. Every car object needs an Animator, or
    /// GetComponent returns null and the line throws.
    /// </summary>
    IEnumerator Front()
    {
        yield return new WaitForSeconds(_car_1_Front_Time);
        _car_1_Front.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_2_Front_Time);
        _car_2_Front.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_3_Front_Time);
        _car_3_Front.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_4_Front_Time);
        _car_4_Front.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_5_Front_Time);
        _car_5_Front.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_6_Front_Time);
        _car_6_Front.GetComponent<Animator>().enabled = true;
        // A fixed 15 s hold after the sixth car. It is not exposed in the Inspector.
        yield return new WaitForSeconds(15f);
        // Stops the handle for this round. ActiveFront then rewinds the cars and stores a new
        // coroutine in DriveCoroutineFront, which starts the next round.
        StopCoroutine(DriveCoroutineFront);
        ActiveFront();
    }

    /// <summary>
    /// For each car, the object is deactivated, its Animator is disabled and the object is
    /// reactivated. This leaves the car in the scene with its animation halted until Front enables
    /// it. The coroutine is started only after all six cars are rewound.
    /// </summary>
    void ActiveFront()
    {
        _car_1_Front.SetActive(false);
        _car_1_Front.GetComponent<Animator>().enabled = false;
        _car_1_Front.SetActive(true);
        _car_2_Front.SetActive(false);
        _car_2_Front.GetComponent<Animator>().enabled = false;
        _car_2_Front.SetActive(true);
        _car_3_Front.SetActive(false);
        _car_3_Front.GetComponent<Animator>().enabled = false;
        _car_3_Front.SetActive(true);
        _car_4_Front.SetActive(false);
        _car_4_Front.GetComponent<Animator>().enabled = false;
        _car_4_Front.SetActive(true);
        _car_5_Front.SetActive(false);
        _car_5_Front.GetComponent<Animator>().enabled = false;
        _car_5_Front.SetActive(true);
        _car_6_Front.SetActive(false);
        _car_6_Front.GetComponent<Animator>().enabled = false;
        _car_6_Front.SetActive(true);
        DriveCoroutineFront = StartCoroutine(Front());
    }

    /// <summary>
    /// Works the same way as Front but uses the rear times. By default the cars start at 4, 12, 24,
    /// 40, 60 and 84 s, and the round restarts at 99 s.
    /// </summary>
    IEnumerator Rear()
    {
        yield return new WaitForSeconds(_car_1_Rear_Time);
        _car_1_Rear.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_2_Rear_Time);
        _car_2_Rear.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_3_Rear_Time);
        _car_3_Rear.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_4_Rear_Time);
        _car_4_Rear.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_5_Rear_Time);
        _car_5_Rear.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(_car_6_Rear_Time);
        _car_6_Rear.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(15f);
        StopCoroutine(DriveCoroutineRear);
        ActiveRear();
    }

    /// <summary>
    /// Does for the rear cars what ActiveFront does for the front ones, and stores the new
    /// coroutine in DriveCoroutineRear.
    /// </summary>
    void ActiveRear()
    {
        _car_1_Rear.SetActive(false);
        _car_1_Rear.GetComponent<Animator>().enabled = false;
        _car_1_Rear.SetActive(true);
        _car_2_Rear.SetActive(false);
        _car_2_Rear.GetComponent<Animator>().enabled = false;
        _car_2_Rear.SetActive(true);
        _car_3_Rear.SetActive(false);
        _car_3_Rear.GetComponent<Animator>().enabled = false;
        _car_3_Rear.SetActive(true);
        _car_4_Rear.SetActive(false);
        _car_4_Rear.GetComponent<Animator>().enabled = false;
        _car_4_Rear.SetActive(true);
        _car_5_Rear.SetActive(false);
        _car_5_Rear.GetComponent<Animator>().enabled = false;
        _car_5_Rear.SetActive(true);
        _car_6_Rear.SetActive(false);
        _car_6_Rear.GetComponent<Animator>().enabled = false;
        _car_6_Rear.SetActive(true);
        DriveCoroutineRear = StartCoroutine(Rear());
    }
}
