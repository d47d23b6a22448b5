using UnityEngine;
using System;

/// <summary>
/// Pulse the specified container with scale.
/// </summary>
public interface IPulseAnimatable
    : IAnimatable
{
    void Animate(Vector3 startScale, Vector3 endScale,float time, Action completeAction);
}
