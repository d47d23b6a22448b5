// Stand-in for EZ GUI / SpriteManager 2 (AnBSoft) sprites: SpriteRoot, SpriteBase, PackedSprite, SpriteText, CSpriteFrame, TextureAnim; they keep what is set on them, nothing is drawn.
using UnityEngine;

// A sprite or text draws through its renderer, whose material colour the code sets (GetComponent<Renderer>()).
[RequireComponent(typeof(Renderer))]
public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { UPPER_LEFT, UPPER_CENTER, UPPER_RIGHT, MIDDLE_LEFT, MIDDLE_CENTER, MIDDLE_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, TEXTURE_OFFSET }

	public float width;
	public float height;
	public Color color = Color.white;
	bool hidden;
	Texture texture;
	Rect uvRect;

	public virtual void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
	/// <summary>
	/// Only stores the colour here, whereas EZ GUI also recolours the sprite's mesh.
	/// </summary>
	public virtual void SetColor(Color c) { color = c; }
	public void SetSize(float w, float h) { width = w; height = h; }
	public void SetTexture(Texture2D tex) { texture = tex; }
	public void SetUVs(Rect uv) { uvRect = uv; }
}

public class CSpriteFrame { }

public class TextureAnim { }

// Not abstract here, so that a serialized SpriteBase field gets a sprite (DESIGN.md). An animation has no frames to step: it ends as it starts.
public class SpriteBase : SpriteRoot
{
	public TextureAnim[] animations = new TextureAnim[0];
	TextureAnim curAnim;

	public void PlayAnim(int index) { if (index >= 0 && index < animations.Length) curAnim = animations[index]; }
	public bool IsAnimating() { return false; }
}

public class PackedSprite : SpriteBase { }
public class Sprite : SpriteBase { }

[RequireComponent(typeof(Renderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;

	public string Text { get { return text; } set { text = value; } }
	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
	// No font is loaded: a character is taken as half the character size wide.
	public float GetWidth(string str) { return str == null ? 0f : str.Length * characterSize * 0.5f; }
}
