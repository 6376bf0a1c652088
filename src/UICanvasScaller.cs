/*
 * Sets the sibling CanvasScaler to a 2732×1710 reference at 100 pixels per unit, and in Awake
 * chooses whether it matches the width or the height.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICanvasScaller : MonoBehaviour
{
    public static UICanvasScaller Instance;
    private const float PIXEL_PER_UNIT = 100;
    private const float TARGET_HEIGHT = 1710f;
    private const float TARGET_WIDTH = 2732f;

    private void Awake()
    {
        Instance = this;
        var canvasScaler = GetComponent<CanvasScaler>();
        canvasScaler.referenceResolution = new Vector2(TARGET_WIDTH, TARGET_HEIGHT);
        canvasScaler.referencePixelsPerUnit = PIXEL_PER_UNIT;
        // Width is matched when the screen is wider than the reference. For 1920×1080: 2732/1920 ≈
        // 1.42 ≤ 1710/1080 ≈ 1.58, so 0 is used.
        if ((TARGET_WIDTH / Screen.width) <= (TARGET_HEIGHT / Screen.height))
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
    }

}
