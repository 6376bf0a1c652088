/*
 * Sizes the orthographic camera so that 12 world units span the screen's width.
 */
using UnityEngine;

public class CameraAdjustSize : MonoBehaviour
{
    [SerializeField] Camera _camera;
    float widthToBeSeen = 12f;
   

    private void Start()
    {
        _camera.orthographicSize = widthToBeSeen * Screen.height / Screen.width * 0.5f;
       
    }
}
