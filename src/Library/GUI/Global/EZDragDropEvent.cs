/// <summary>
/// Drag drop events.
/// </summary>
public enum EZDragDropEvent
{
    Begin,
    Update,
    DragEnter,
    DragExit,
    Cancelled,
    CancelDone,
    Dropped
}
