/*
 * maps avatar ids to two texture paths read from <avatar> nodes, one for the avatar itself and one
 * for it as a gift sender, and hands out textures from two separate caches. Both getters go
 * through one loader that falls back to id 0 and stores whatever Utils.LoadTexture leaves per id.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	// the avatars' textures by avatar id
	public class AvaManager
	{
		private Dictionary<int, string> texturePaths;
		private Dictionary<int, string> giftTexturePaths;
		private Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
		private Dictionary<int, Texture2D> giftTextures = new Dictionary<int, Texture2D>();

		public AvaManager(Dictionary<int, string> texturePaths, Dictionary<int, string> giftTexturePaths)
		{
			this.texturePaths = texturePaths;
			this.giftTexturePaths = giftTexturePaths;
		}

		public Texture2D GetTexture(int id)
		{
			return Load(textures, texturePaths, id);
		}

		// the avatar as the sender of a gift
		public Texture2D GetGiftTexture(int id)
		{
			return Load(giftTextures, giftTexturePaths, id);
		}

		// an unknown id shows avatar 0
		private static Texture2D Load(Dictionary<int, Texture2D> cache, Dictionary<int, string> paths, int id)
		{
			// the fallback needs avatar 0 in the XML; without it paths[0] throws
			// KeyNotFoundException
			if (!paths.ContainsKey(id))
			{
				id = 0;
			}
			Texture2D tex;
			// a first call finds no entry and passes null by ref; later calls pass the cached
			// texture back in
			cache.TryGetValue(id, out tex);
			Utils.LoadTexture(ref tex, paths[id]);
			cache[id] = tex;
			return tex;
		}

		public static AvaManager Read(XmlNode parent)
		{
			Dictionary<int, string> textures = new Dictionary<int, string>();
			Dictionary<int, string> gifts = new Dictionary<int, string>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "avatar")
				{
					// a repeated id overwrites the earlier avatar in both maps, so the last node
					// wins
					textures[node.GetIntAttribute("id")] = node.GetStringAttribute("texture");
					gifts[node.GetIntAttribute("id")] = node.GetStringAttribute("gift_texture");
				}
			}
			return new AvaManager(textures, gifts);
		}
	}
}
