/*
 * On enable, loads night sprites from Resources into the SpriteRenderers of this object and of
 * _under_7 and shows _arrow; otherwise it hides _arrow. It runs no loops.
 */
using UnityEngine;

public class LightLocationOneUnderSix : MonoBehaviour
{
    [SerializeField]
    private GameObject _arrow;
    [SerializeField]
    private GameObject _under_7;
    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            _under_7.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_08");
            gameObject.transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TrickLevelMap/AllBlock/night_07");
            _arrow.SetActive(true);
        }
        else
            _arrow.SetActive(false);
    }
}
