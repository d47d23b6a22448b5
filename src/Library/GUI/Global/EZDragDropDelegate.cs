using UnityEngine;

/// <summary>
/// Drag drop delegate.
/// </summary>
public delegate void EZDragDropDelegate(EZDragDropParams parms);
