using System;

/// <summary>
/// A width and a height, in pixels unless the user says otherwise.
/// </summary>
[Serializable]
public struct Size
{
    public float Width;
    public float Height;

    public Size(float w, float h)
    {
        Width = w;
        Height = h;
    }
}
