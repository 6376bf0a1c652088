/*
 * Shows or hides the fourth map location's fourteen decorative objects each time the component is
 * enabled, based on ProfilePlayer.GetLastOpenLevel. At level 77 or above, every object is
 * activated and given its sprite from Resources under TrickLevelMap/AllBlock. Below 77, all of
 * them are hidden. This threshold matches the one at which TrickLevelMap turns on the fourth
 * location.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLocation_4 : MonoBehaviour
{
    /// <summary>
    /// Six under-location objects, paired in order with sprites night_28 to night_33.
    /// </summary>
    [SerializeField]
    GameObject _underLocation_1;
    [SerializeField]
    GameObject _underLocation_2;
    [SerializeField]
    GameObject _underLocation_3;
    [SerializeField]
    GameObject _underLocation_4;     
    [SerializeField]
    GameObject _underLocation_5;
    [SerializeField]
    GameObject _underLocation_6;

    /// <summary>
    /// Eight block objects: _block_2 takes night_27, and _block_7 to _block_13 take night_34 to
    /// night_40.
    /// </summary>
    [SerializeField]
    GameObject _block_2;
    [SerializeField]
    GameObject _block_7;
    [SerializeField]
    GameObject _block_8;
    [SerializeField]
    GameObject _block_9;
    [SerializeField]
    GameObject _block_10;
    [SerializeField]
    GameObject _block_11;
    [SerializeField]
    GameObject _block_12;
    [SerializeField]
    GameObject _block_13;

    /// <summary>
    /// Runs on every enable, so reaching level 77 while the object is disabled takes effect the
    /// next time it is shown. Resources.Load returns null when no asset exists at a path, which
    /// would leave that renderer without a sprite.
    /// </summary>
    void OnEnable()
    {
        // Sprites are loaded and assigned again on every enable. Each object must carry a
        // SpriteRenderer, because the result of GetComponent is used directly.
        if (ProfilePlayer.GetLastOpenLevel >= 77)
        {
            _block_2.SetActive(true);
            _block_2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_27");
            _block_7.SetActive(true);
            _block_7.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_34");
            _block_8.SetActive(true);
            _block_8.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_35");
            _block_9.SetActive(true);
            _block_9.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_36");
            _block_10.SetActive(true);
            _block_10.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_37");
            _block_11.SetActive(true);
            _block_11.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_38");
            _block_12.SetActive(true);
            _block_12.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_39");
            _block_13.SetActive(true);
            _block_13.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_40");


            _underLocation_1.SetActive(true);
            _underLocation_1.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_28");
            _underLocation_2.SetActive(true);
            _underLocation_2.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_29");
            _underLocation_3.SetActive(true);
            _underLocation_3.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_30");
            _underLocation_4.SetActive(true);
            _underLocation_4.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_31");
            _underLocation_5.SetActive(true);
            _underLocation_5.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_32");
            _underLocation_6.SetActive(true);
            _underLocation_6.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_33");
        }
        else 
        {
            // Below level 77 every object is hidden explicitly, so the result never depends on
            // what was shown before.
            _block_2.SetActive(false);

            _block_7.SetActive(false);
            _block_8.SetActive(false);
            _block_9.SetActive(false);
            _block_10.SetActive(false);
            _block_11.SetActive(false);
            _block_12.SetActive(false);
            _block_13.SetActive(false);

            _underLocation_1.SetActive(false);
            _underLocation_2.SetActive(false);
            _underLocation_3.SetActive(false);
            _underLocation_4.SetActive(false);
            _underLocation_5.SetActive(false);
            _underLocation_6.SetActive(false);
        }
    }   
}
