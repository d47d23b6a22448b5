/// <summary>
/// EZ linked list item.
/// </summary>
public interface IEZLinkedListItem<T>
{
    /// <summary>
    /// Get or set previous list item.
    /// </summary>
    T prev { get; set; }
    /// <summary>
    /// Get or set next list item.
    /// </summary>
    T next { get; set; }
}
