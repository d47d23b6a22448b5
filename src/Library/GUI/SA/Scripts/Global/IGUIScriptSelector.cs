using UnityEngine;

/// <summary>
/// Interface for script selector.
/// </summary>
public interface IGUIScriptSelector
{
    MonoBehaviour DrawScriptSelection(MonoBehaviour script, ref string method);
}
