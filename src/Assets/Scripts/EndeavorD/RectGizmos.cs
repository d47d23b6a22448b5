/*
 * Draws editor gizmos: a red sphere at center and a green outline of a size-sized rectangle around
 * it, in the plane z = center.z.
 */
using UnityEngine;

public class RectGizmos : MonoBehaviour {

    public Vector3 center;

    public Vector2 size;


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(center, 6);

        // p1 to p4 are the top-left, top-right, bottom-left and bottom-right corners. The lines
        // run p1-p2-p4-p3 so they trace the border without crossing.
        Vector3 p1 = new Vector3(center.x - size.x * 0.5f, center.y + size.y * 0.5f, center.z);
        Vector3 p2 = new Vector3(center.x + size.x * 0.5f, center.y + size.y * 0.5f, center.z);
        Vector3 p3 = new Vector3(center.x - size.x * 0.5f, center.y - size.y * 0.5f, center.z);
        Vector3 p4 = new Vector3(center.x + size.x * 0.5f, center.y - size.y * 0.5f, center.z);

        Gizmos.color = Color.green;
        Gizmos.DrawLine(p1, p2);
        Gizmos.DrawLine(p2, p4);
        Gizmos.DrawLine(p4, p3);
        Gizmos.DrawLine(p3, p1);

    }    
}
