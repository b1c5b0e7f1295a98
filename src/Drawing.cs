/*
 * Draws straight GUI lines by stretching and turning one 1x1 texture. The shorter overloads fill
 * in GUI.contentColor and width 1, then hand off to the Vector2/Color/width overload. That
 * overload reads GUI.matrix and GUI.color, so it must run inside OnGUI.
 */
using UnityEngine;

public class Drawing
{
    /// <summary>
    /// Created on the first draw and shared by every later call.
    /// </summary>
    public static Texture2D lineTex = null;

    public static void DrawLine(Rect rect)
    {
        DrawLine(rect, GUI.contentColor, 1);
    }

    public static void DrawLine(Rect rect, Color color)
    {
        DrawLine(rect, color, 1);
    }

    public static void DrawLine(Rect rect, float width)
    {
        DrawLine(rect, GUI.contentColor, width);
    }

    public static void DrawLine(Rect rect, Color color, float width)
    {
        // Draws the rect's diagonal, so Rect(10,20,30,40) goes from (10,20) to (40,60).
        DrawLine(new Vector2(rect.x, rect.y),  new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB)
    {
        DrawLine(pointA, pointB, GUI.contentColor, 1);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)
    {
        DrawLine(pointA, pointB, color, 1);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width)
    {
        DrawLine(pointA, pointB, GUI.contentColor, width);
    }

    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        Matrix4x4 matrix = GUI.matrix;

        if (!lineTex) { lineTex = new Texture2D(1, 1); }

        Color savedColor = GUI.color;
        GUI.color = color;

        // Vector3.Angle is unsigned (0 to 180) and GUI y grows downward, so a line rising on
        // screen needs the negative angle. A(0,10) to B(10,0) gives 45, which flips to -45.
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);

        if (pointA.y > pointB.y) { angle = -angle; }

        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
        // Restoring the matrix keeps the scale and rotation out of later GUI calls.
        GUI.matrix = matrix;

        GUI.color = savedColor;
    }
}
