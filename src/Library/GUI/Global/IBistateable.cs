using System;

/// <summary>
/// EZ animation states.
/// </summary>
public interface IBistateable
{
    /// <summary>
    /// Animates "forward" state of control. I.e. open state of vertical slider
    /// </summary>
    void Forward(Action completeAction = null);
    /// <summary>
    /// Animates "back" state of control. I.e. close state of vertical slider
    /// </summary>
    void Back(Action completeAction = null);
}
