/*
 * Draws a circle of 20 segments with this object's LineRenderer, in local space, sized to three
 * quarters of the radius of the "WhiteBall" collider.
 */
using UnityEngine;

//Class CircleLineRenderer
public class CircleLineRenderer : MonoBehaviour
{
    float Xradius;
    float Yradius;
    int Segments = 20;
    LineRenderer LineRenderer;

    void Start()
    {
        LineRenderer = gameObject.GetComponent<LineRenderer>();

        // It uses one more vertex than segments: with a start at 20° and steps of 18°, vertex 20
        // lands at 380°, which is the same point as vertex 0, so the loop closes.
        LineRenderer.SetVertexCount(Segments + 1);

        LineRenderer.useWorldSpace = false;

        GameObject WhiteBall = GameObject.Find("WhiteBall");

        Xradius = WhiteBall.GetComponent<SphereCollider>().radius * 0.75f;

        Yradius = Xradius;

        CreatePoints();
    }

    void CreatePoints()
    {
        float x;
        float y;
        float z = 0f;
        float angle = 20;

        for (int i = 0; i < (Segments + 1); i++)
        {
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * Xradius;

            y = Mathf.Cos(Mathf.Deg2Rad * angle) * Yradius;

            LineRenderer.SetPosition(i, new Vector3(x, y, z));

            angle += (360f / Segments);
        }
    }
}
