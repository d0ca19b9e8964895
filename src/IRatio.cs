using UnityEngine;

/// <summary>
/// A screen aspect ratio: the width and height of the ratio box.
/// </summary>
public interface IRatio
{
    Vector2 Ratio { get; }
}
