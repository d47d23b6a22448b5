/*
 * Caches module XML strings and banner textures in PlayerPrefs. XML is stored under the caller's
 * key and read back with getKey. A texture is PNG-encoded, Base64-wrapped in a SavedTexture
 * together with its size, XML-serialized and stored under the texture prefix plus its id;
 * loadTextureFromCache reverses those steps.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace MIVIZA.Common
{
	/// <summary>
	/// Кэш фрэймворка: xml модулей и текстуры баннеров хранятся в PlayerPrefs
	/// </summary>
	public static class SaveManager
	{
		private const string textureKey = "MIVIZA_TEXTURE_";

		public static string getKey(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static void saveXmlInCache(string key, string xml)
		{
			PlayerPrefs.SetString(key, xml);
		}

		public static void saveTextureInCache(Texture2D texture, string id, string extension)
		{
			// A null texture writes nothing.
			if (texture == null) return;

			SavedTexture saved = new SavedTexture()
			{
				texture = Convert.ToBase64String(texture.EncodeToPNG()),
				width = texture.width,
				height = texture.height
			};
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(SavedTexture)).Serialize(writer, saved);
			PlayerPrefs.SetString(textureKey + id, writer.ToString());
		}

		public static bool isTextureFromCache(string id)
		{
			return PlayerPrefs.HasKey(textureKey + id);
		}

		public static Texture2D loadTextureFromCache(string id)
		{
			// A missing id yields null rather than an exception.
			if (!isTextureFromCache(id)) return null;

			SavedTexture saved = (SavedTexture)new XmlSerializer(typeof(SavedTexture)).Deserialize(new StringReader(PlayerPrefs.GetString(textureKey + id)));
			Texture2D texture = new Texture2D(saved.width, saved.height);
			texture.LoadImage(Convert.FromBase64String(saved.texture));
			return texture;
		}
	}
}
