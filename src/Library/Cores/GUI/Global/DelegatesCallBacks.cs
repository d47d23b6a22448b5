using UnityEngine;
using System;

/// <summary>
/// Gets asset path from an asset.
/// </summary>
public delegate string GetAssetPathDelegate(UnityEngine.Object asset);
/// <summary>
/// Asset loader delegate.
/// </summary>
public delegate UnityEngine.Object AssetLoaderDelegate(string path, System.Type type);
/// <summary>
/// Keyboard commit delegate.
/// </summary>
public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);
/// <summary>
/// Input delegate.
/// </summary>
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
/// <summary>
/// Value changed delegate.
/// </summary>
public delegate void EZValueChangedDelegate(IUIObject obj);
/// <summary>
/// Load asset delegate.
/// </summary>
public delegate UnityEngine.Object LoadAssetDelegate(string path, System.Type type);
/// <summary>
/// Guid from path.
/// </summary>
public delegate string GUIDFromPathDelegate(string guid);
/// <summary>
/// Path from GUID.
/// </summary>
public delegate string PathFromGUIDDelegate(string path);
