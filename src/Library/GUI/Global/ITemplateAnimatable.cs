using System;

/// <summary>
/// I template animatable.
/// </summary>
public interface ITemplateAnimatable<T>
    : IAnimatable
{
    void Animate(T start, T end, float time, Action completeAction);
}
