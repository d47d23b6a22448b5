/*
 * Texture set and layout for a story collection on the story panel: three texture paths
 * (collected, not collected and back) plus a position and size fixed at construction. Each getter
 * passes its own texture field by reference to Utils.LoadTexture and returns what that call leaves
 * there, so the three textures load independently.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class StoryPanelCollectionTextures
	{
		private string collectedTexturePath;
		private string notCollectedTexturePath;
		private string backPath;
		
		private Vector3 position;
		private Vector2 size;
		
		private Texture2D collectedTexture;
		private Texture2D notCollectedTexture;
		private Texture2D backTexture;
	
		public StoryPanelCollectionTextures (string collectedTex, string notCollectedTex, string bPath, Vector3 pos, Vector2 size)
		{
			collectedTexturePath = collectedTex;
			notCollectedTexturePath = notCollectedTex;
			backPath = bPath;
			position = pos;
			this.size = size;
		}
		
		public Texture2D GetCollectedTexture()
		{
			Utils.LoadTexture(ref collectedTexture, collectedTexturePath);
			return collectedTexture;
		}

		public Texture2D GetNotCollectedTexture()
		{
			Utils.LoadTexture(ref notCollectedTexture, notCollectedTexturePath);
			return notCollectedTexture;
		}
		
		public Texture2D GetBackTexture()
		{
			Utils.LoadTexture(ref backTexture, backPath);
			return backTexture;
		}
		
		public Vector3 GetPosition() { return position; }
		
		public Vector2 GetSize() { return size; }
	}
}
