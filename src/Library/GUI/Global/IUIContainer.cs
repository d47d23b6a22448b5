using UnityEngine;

/// <summary>
/// UIO bject container.
/// </summary>
public interface IUIContainer : IEZDragDrop, IUIObject
{
    /// <summary>
    /// This IUIContainer adds an 'observing' object.
    /// If we called AddChild, the 'observing' child would be added twice.
    /// </summary>
    /// <param name="go"></param>
    void AddChild(GameObject go);

    /// <summary>
    /// Removes the 'observing' GO child of this IUIContainer.
    /// </summary>
    /// <param name="go"></param>
    void RemoveChild(GameObject go);

    /// <summary>
    /// This IUIContainer adds a 'subject' IUIObject.
    /// Because the IUIObject interface is TOO broad to enforce a single-level depth design
    /// with respect to public methods, I chose to explicitly have a IUIContainer control
    /// subject display.
    /// </summary>
    /// <param name="go"></param>
    void AddSubject(GameObject go);
    /// <summary>
    /// Removes the 'subject' GO from this IUIContainer.
    /// </summary>
    /// <param name="go"></param>
    void RemoveSubject(GameObject go);
}
