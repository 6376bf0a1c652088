/*
 * Each time the map is enabled, refreshes the player profile and turns on the map locations
 * unlocked so far, adding one more location per level range.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrickLevelMap : MonoBehaviour
{
    [SerializeField]
    GameObject _mapLocationOne;
    [SerializeField]
    GameObject _mapLocationTwo;
    [SerializeField]
    GameObject _mapLocationThree;
    [SerializeField]
    GameObject _mapLocationFour; 

    void OnEnable()
    {
        // Called first so that the level comparisons below read the refreshed value.
        ProfilePlayer.GetInformation();
        // Ranges: up to 24 shows location one; 25 to 51 adds two; 52 to 76 adds three; 77 to 121
        // shows all four. Above 121 no branch runs, and every location keeps its current state.
        if (ProfilePlayer.GetLastOpenLevel <= 24)
        {
            _mapLocationTwo.SetActive(false);
            _mapLocationOne.SetActive(true);
            _mapLocationThree.SetActive(false);
            _mapLocationFour.SetActive(false);
        }
        else if(ProfilePlayer.GetLastOpenLevel > 24 & ProfilePlayer.GetLastOpenLevel <= 51)
        {
            _mapLocationOne.SetActive(true);
            _mapLocationTwo.SetActive(true);
            _mapLocationThree.SetActive(false);
            _mapLocationFour.SetActive(false);
        }
        else if (ProfilePlayer.GetLastOpenLevel > 51 & ProfilePlayer.GetLastOpenLevel <= 76)
        {
            _mapLocationThree.SetActive(true);
            _mapLocationTwo.SetActive(true);
            _mapLocationOne.SetActive(true);
            _mapLocationFour.SetActive(false);        
        }
        else if (ProfilePlayer.GetLastOpenLevel > 76 & ProfilePlayer.GetLastOpenLevel <= 121)
        {
            _mapLocationThree.SetActive(true);
            _mapLocationTwo.SetActive(true);
            _mapLocationOne.SetActive(true);
            _mapLocationFour.SetActive(true);
        }
    }
}
