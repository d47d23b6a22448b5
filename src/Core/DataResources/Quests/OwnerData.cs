/*
 * Stores a quest owner's id, the localization key for the name and two texture paths, normal and
 * nightmare; only the paths are kept, so callers load the pictures themselves.
 */
namespace Veltafen.DataResources
{
	// a quest's owner (the one who gives it)
	public class OwnerData
	{
		private string id;
		private string name;
		private string textureNormalPath;
		private string textureNightmarePath;

		public OwnerData(string id, string name, string textureNormalPath, string textureNightmarePath)
		{
			this.id = id;
			this.name = name;
			this.textureNormalPath = textureNormalPath;
			this.textureNightmarePath = textureNightmarePath;
		}

		public string GetId() { return id; }

		public string GetName() { return Localization.GetText(name); }

		public string GetTextureNormalPath() { return textureNormalPath; }

		public string GetTextureNightmarePath() { return textureNightmarePath; }
	}
}
