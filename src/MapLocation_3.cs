/*
 * Gates three blocks and six sub-locations on the player's last open level reaching 52, checked
 * each time this object is enabled. At or above that level, each block and _underLocation_5
 * receive night sprites and all nine objects are shown. Below it, all nine are hidden.
 */
using UnityEngine;

public class MapLocation_3 : MonoBehaviour
{
    [SerializeField] private GameObject _underLocation_0;
    [SerializeField] private GameObject _underLocation_1;
    [SerializeField] private GameObject _underLocation_2;
    [SerializeField] private GameObject _underLocation_3;
    [SerializeField] private GameObject _underLocation_4;
    [SerializeField] private GameObject _underLocation_5;
    [SerializeField] private GameObject _block_1;
    [SerializeField] private GameObject _block_2;
    [SerializeField] private GameObject _block_3;
    
    
    private void OnEnable()
    {
        // For example, 51 hides all nine objects, while 52 shows them.
        if (ProfilePlayer.GetLastOpenLevel >= 52)
        {
            // Here activation comes before the sprite swap. SetActive runs any OnEnable on the
            // block immediately, and a sprite set there is then overwritten by the next line.
            _block_1.SetActive(true);
            _block_1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_19");
            _block_2.SetActive(true);
            _block_2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_20");
            _block_3.SetActive(true);
            _block_3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_26");
            
            _underLocation_0.SetActive(true);
            _underLocation_1.SetActive(true);
            _underLocation_2.SetActive(true);
            _underLocation_3.SetActive(true);
            _underLocation_4.SetActive(true);
            _underLocation_5.SetActive(true);
            // _underLocation_5 follows the same order: it is activated first, and then its sprite
            // is replaced.
            _underLocation_5.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_25");
        }
        else
        {
            _block_1.SetActive(false);
            _block_2.SetActive(false);
            _block_3.SetActive(false);
            _underLocation_0.SetActive(false);
            _underLocation_1.SetActive(false);
            _underLocation_2.SetActive(false);
            _underLocation_3.SetActive(false);
            _underLocation_4.SetActive(false);
            _underLocation_5.SetActive(false);
        }
    }
}
