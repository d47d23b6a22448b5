using UnityEngine;

/// <summary>
/// Describes opt keyboard behaviour
/// </summary>
public struct KEYBOARD_INFO
{
    public TouchScreenKeyboardType type;
    public bool autoCorrect;
    public bool multiline;
    public bool secure;
    public bool alert;
    public bool hideInput;
    /// <summary>
    /// Amount to insert to hold caret in view. If you're getting strings longer than 32 chracters, you'll need to adjust this value.
    /// </summary>
    public int insert;
}
