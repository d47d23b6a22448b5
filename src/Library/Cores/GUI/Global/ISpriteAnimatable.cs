/// <summary>
/// I sprite animatable.
/// </summary>
public interface ISpriteAnimatable
{
    /// <summary>
    /// prev and next let animatables be chained into a doubly linked list.
    /// </summary>
    bool StepAnim(float time);
    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}
