using UnityEngine;

/// <summary>
/// Arrow type.
/// </summary>
public enum ArrowType
{
    Look,
    Tap
}
