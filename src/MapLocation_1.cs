/*
 * Exposes the most recently awakened instance through a static field. Each time it is enabled, it
 * shows seven sub-locations once the player's last open level is at least 1.
 */
using UnityEngine;

public class MapLocation_1 : MonoBehaviour
{
    [SerializeField] private GameObject _underLocation_1;
    [SerializeField] private GameObject _underLocation_2;
    [SerializeField] private GameObject _underLocation_3;
    [SerializeField] private GameObject _underLocation_4;
    [SerializeField] private GameObject _underLocation_5;
    [SerializeField] private GameObject _underLocation_6;
    [SerializeField] private GameObject _underLocation_7;

    public static MapLocation_1 Instance;

    private void Awake()
    {
        // If several instances exist, the last one to run Awake is the one left in this field.
        Instance = this;
    }

    private void OnEnable()
    {
        // There is no else branch, so below 1 the sub-locations keep whatever active state they
        // already had.
        if (ProfilePlayer.GetLastOpenLevel >= 1)
        {
            _underLocation_1.SetActive(true);
            _underLocation_2.SetActive(true);
            _underLocation_3.SetActive(true);
            _underLocation_4.SetActive(true);
            _underLocation_5.SetActive(true);
            _underLocation_6.SetActive(true);
            _underLocation_7.SetActive(true);
        }
    }
}
