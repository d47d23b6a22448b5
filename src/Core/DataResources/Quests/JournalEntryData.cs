/*
 * Holds one journal entry: name and text are localization keys resolved on every getter call, page
 * is returned as given, and the texture is cached in a field passed by ref to Utils.LoadTexture.
 * GetTexturePath returns the raw path without loading anything.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
	public class JournalEntryData
	{
		private string id;
		private string name;
		private string texturePath;
		private string text;
		private int page;

		private Texture2D texture;

		public JournalEntryData(string id, string name, string texturePath, string text, int page)
		{
			this.id = id;
			this.name = name;
			this.texturePath = texturePath;
			this.text = text;
			this.page = page;
		}

		public string GetId() { return id; }

		public string GetName() { return Localization.GetText(name); }

		public string GetText() { return Localization.GetText(text); }

		public string GetTexturePath() { return texturePath; }

		public Texture2D GetTexture()
		{
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}

		public int GetPage() { return page; }
	}
}
