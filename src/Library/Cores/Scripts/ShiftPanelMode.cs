/// <summary>
/// Two panel display modes, Hidden and Visible, valued zero and one.
/// </summary>
public enum ShiftPanelMode
{
    Hidden,
    Visible,
}
