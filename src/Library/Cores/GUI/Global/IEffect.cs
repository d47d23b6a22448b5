/// <summary>
/// EZ effect.
/// </summary>
public interface IEffect<T>
{
    /// <summary>
    /// Init the specified effect with data.
    /// </summary>
    void Init(T data);
    /// <summary>
    /// Emit the effect.
    /// </summary>
    void Emit();
}
