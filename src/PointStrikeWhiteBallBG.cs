using UnityEngine;

/// <summary>
/// Holds the box collider behind the spin widget so other scripts can switch it on and off.
/// </summary>
public class PointStrikeWhiteBallBG : MonoBehaviour
{
    private BoxCollider Collider;

    // Start is called before the first frame update
    void Start()
    {
        Collider = GetComponent<BoxCollider>();
    }

    public void enableCollider()
    {
        Collider.enabled = true;
    }

    public void disableCollider()
    {
        Collider.enabled = false;
    }
}
