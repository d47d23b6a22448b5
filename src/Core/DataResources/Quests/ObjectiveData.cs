/*
 * Holds one quest objective's definition as read from data. Reward text is translated through
 * Localization, and the texture is fetched through Utils.LoadTexture when first requested.
 */
using UnityEngine;
using Veltafen.Quests;

namespace Veltafen.DataResources
{
	public class ObjectiveData
	{
		private string id;
		private string name;
		private string texturePath;
		private string elementId;
		private ObjectiveType objectiveType;
		private string rewardText;

		/// <summary>
		/// Cache for the image, filled through the ref argument in GetTexture.
		/// </summary>
		private Texture2D texture;

		public ObjectiveData(string id, string name, string texturePath, string eId, ObjectiveType objType, string rewText)
		{
			this.id = id;
			this.name = name;
			this.texturePath = texturePath;
			elementId = eId;
			objectiveType = objType;
			rewardText = rewText;
		}

		public string GetId()
		{
			return id;
		}

		public string GetName()
		{
			return name;
		}

		public string GetTexturePath()
		{
			return texturePath;
		}

		public string GetElementId()
		{
			return elementId;
		}

		public ObjectiveType GetObjectiveType() {
			return objectiveType;
		}

		/// <summary>
		/// The stored reward text is used as the localization key, looked up on every call.
		/// </summary>
		public string GetRewardText() {
			return Localization.GetText(rewardText);
		}

		/// <summary>
		/// Passing the field by ref lets Utils.LoadTexture assign it, so the field is returned
		/// after that call.
		/// </summary>
		public Texture2D GetTexture() {
			Utils.LoadTexture(ref texture, texturePath);
			return texture;
		}
	}
}
