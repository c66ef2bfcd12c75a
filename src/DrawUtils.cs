/*
 * Draws a debug cross in the Scene view: two lines through the point, each twice length long, each
 * lasting one second.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

class DrawUtils
{
    public static void DrawPlus(Vector2 point, Color color, float length)
    {
        Vector2 v0 = point - Vector2.right * length;
        Vector2 v1 = point + Vector2.right * length;

        Vector2 v2 = point - Vector2.up * length;
        Vector2 v3 = point + Vector2.up * length;

        Debug.DrawLine(v0, v1, color, 1f);
        Debug.DrawLine(v2, v3, color, 1f);
    }
}
