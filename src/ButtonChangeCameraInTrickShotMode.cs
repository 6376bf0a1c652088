/*
 * Sprite button that toggles the Trick-shot camera between 2D and 3D views and shows or hides the
 * rotate-camera button to match; outside Trick mode a click does nothing.
 */
using UnityEngine;

public class ButtonChangeCameraInTrickShotMode : MonoBehaviour
{
    [SerializeField]
    private Sprite _sprite2D;

    [SerializeField]
    private Sprite _sprite3D;

    [SerializeField]
    private GameObject _buttonChangeCameraFromRotate;


    void OnEnable()
    {
        // The 3D sprite is restored on every enable, whatever TrickShotGameMode currently holds.
        gameObject.transform.GetComponent<SpriteRenderer>().sprite = _sprite3D;
    }

    public void OnMouseDown()
    {
        if (Constance.GameMode == "Trick")
        {
            if (Constance.ActiveCameraRotateTable)
            {
                WhiteBallController.Instance.DeactiveCameraForRatate();
            }

            // The icon and rotate button are chosen from the mode as read before
            // ChangeCamera2DOr3D runs below.
            if (Constance.TrickShotGameMode == "3D")
            {
                _buttonChangeCameraFromRotate.SetActive(false);
                gameObject.transform.GetComponent<SpriteRenderer>().sprite = _sprite2D;
            }
            else
            {
                _buttonChangeCameraFromRotate.SetActive(true);
                gameObject.transform.GetComponent<SpriteRenderer>().sprite = _sprite3D;

            }
            WhiteBallController.Instance.ChangeCamera2DOr3D();
        }
    }

}
