/*
 * One collectable element of a story collection: an id, a name key localized on each GetName call,
 * and a texture loaded on request through Utils.LoadTexture into its field.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class StoryCollectionElementData 
	{
		private string id;
		private string name;
		private string texturePath;
				
		private Texture2D texture;
		
		public StoryCollectionElementData (string id, string name, string texturePath)
		{
			this.id = id;
			this.name = name;
			this.texturePath = texturePath;
		}
		
		public string GetId() { return id; }
		
		public string GetName() { return Localization.GetText(name); }
		
		public Texture2D GetTexture()
		{
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}
	}
}
