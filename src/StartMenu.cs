/*
 * On each enable, switches on ScrollZoomCamera on the given camera and shows the trick-shot UI
 * panel and the level map.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private GameObject _trickShotUIPanel;
    [SerializeField]
    private GameObject _trickLevelMap;
    private void OnEnable() {
        m_Camera.GetComponent<ScrollZoomCamera>().enabled = true;
        _trickShotUIPanel.SetActive(true);
        _trickLevelMap.SetActive(true);
    }
}
