/*
 * Holds a story collection's two fame hall texture paths, one for collected and one for not
 * collected. Each path is loaded on request through Utils.LoadTexture into its own field.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class FamehallStoryCollectionTextures
	{
		private string collectedPath;
		private string notCollectedPath;
		
		private Texture2D collectedTexture;
		private Texture2D notCollectedTexture;
		
		public FamehallStoryCollectionTextures (string collected, string notCollected)
		{
			collectedPath = collected;
			notCollectedPath = notCollected;
		}

		public Texture2D GetCollectedTexture()
		{
			Utils.LoadTexture(ref collectedTexture, collectedPath);
			return collectedTexture;
		}

		public Texture2D GetNotCollectedTexture()
		{
			Utils.LoadTexture(ref notCollectedTexture, notCollectedPath);
			return notCollectedTexture;
		}
	}
}
