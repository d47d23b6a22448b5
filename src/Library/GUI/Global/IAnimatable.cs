/// <summary>
/// Base animatable type.
/// </summary>
public interface IAnimatable
{
    /// <summary>
    /// Animate control, assumes that target is already set.
    /// </summary>
    void Animate();

}
