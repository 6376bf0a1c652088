/*
 * Shows or hides a group of map blocks and sub-locations each time it is enabled, depending on
 * whether the player's last open level has reached 25. When it has, five blocks receive night
 * sprites from Resources and all ten objects are shown. Otherwise all ten are hidden.
 */
using UnityEngine;

public class MapLocation_2 : MonoBehaviour
{
    [SerializeField] private GameObject _underLocation_1;
    [SerializeField] private GameObject _underLocation_2;
    [SerializeField] private GameObject _underLocation_3;
    [SerializeField] private GameObject _underLocation_4;
    [SerializeField] private GameObject _underLocation_5;
    [SerializeField] private GameObject _block_1;
    [SerializeField] private GameObject _block_2;
    [SerializeField] private GameObject _block_7;
    [SerializeField] private GameObject _block_8;
    [SerializeField] private GameObject _block_9;

    private void OnEnable()
    {
        // For example, a last open level of 24 hides all ten objects, while 25 or more shows them.
        if (ProfilePlayer.GetLastOpenLevel >= 25)
        {
            // Sprites are set before activation, so any OnEnable on these blocks runs after the
            // swap and could replace the sprite again.
            _block_1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_09");
            _block_2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_10");
            _block_7.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_16");
            _block_8.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_17");
            _block_9.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_18");
            _block_1.SetActive(true);
            _block_2.SetActive(true);
            _block_7.SetActive(true);
            _block_8.SetActive(true);
            _block_9.SetActive(true);
            _underLocation_1.SetActive(true);
            _underLocation_2.SetActive(true);
            _underLocation_3.SetActive(true);
            _underLocation_4.SetActive(true);
            _underLocation_5.SetActive(true);
        }
        else
        {
            // Hiding leaves the sprites as they are, so night sprites set on an earlier enable
            // remain on the hidden blocks.
            _block_1.SetActive(false);
            _block_2.SetActive(false);
            _block_7.SetActive(false);
            _block_8.SetActive(false);
            _block_9.SetActive(false);
            _underLocation_1.SetActive(false);
            _underLocation_2.SetActive(false);
            _underLocation_3.SetActive(false);
            _underLocation_4.SetActive(false);
            _underLocation_5.SetActive(false);
        }
    }
}
