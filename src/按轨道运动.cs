/*
 * Draws the poses waypoints in the Scene view: a red sphere at each point, then yellow lines
 * joining consecutive points in array order.
 */
using UnityEngine;

public class 按轨道运动 : MonoBehaviour
{
    public Vector2[] poses;

    private void OnDrawGizmos()
    {
        Color c = Gizmos.color;
        Gizmos.color = Color.red;
        if (poses != null)
        {
            if (poses.Length > 0)
            {
                for (int i = 0; i < poses.Length; i++)
                {
                    Gizmos.DrawSphere(poses[i], 0.2f);
                }
                Gizmos.color = Color.yellow;
                // k holds the previous point and the first pass only stores it, so n points give
                // n-1 segments.
                Vector2 k = Vector2.zero;
                for (int i = 0; i < poses.Length; i++)
                {
                    if (i > 0)
                    {
                        Gizmos.DrawLine(k, poses[i]);
                    }
                    k = poses[i];
                }
            }
        }

        // Restoring the previous color keeps other gizmo drawing from being tinted.
        Gizmos.color = c;
    }
    private void OnDrawGizmosSelected()
    {
        
    }
}
