/*
 * Sprite button that sets its tint to white at alpha 218 when enabled and, on click, calls
 * ChangeCameraForRatate on the WhiteBallController singleton.
 */
using UnityEngine;

public class ButtonChangeCameraForRotate : MonoBehaviour
{

    void OnEnable()
    {
        gameObject.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 218);
    }

    public void OnMouseDown()
    {
        WhiteBallController.Instance.ChangeCameraForRatate();
    }

}
