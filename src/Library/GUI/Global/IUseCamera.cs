using UnityEngine;

/// <summary>
/// Can use camera to display itself
/// </summary>
public interface IUseCamera
{
    void SetCamera();

    void SetCamera(Camera c);

    Camera RenderCamera { get; set; }
}
