/*
 * Contract for objects that gather source textures and sprite frames into a packed material, using
 * caller-supplied delegates to convert between paths and GUIDs and to load assets.
 */
using UnityEngine;

/// <summary>
/// Interface for sprite agregator.
/// </summary>
public interface ISpriteAggregator
{
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
    Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }
    /// <summary>
    /// The packed material is returned, and any error message comes back through errString.
    /// </summary>
    Material GetPackedMaterial(out string errString);
    CSpriteFrame DefaultFrame { get; }
    void SetUVs(Rect uvs);
    GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}
