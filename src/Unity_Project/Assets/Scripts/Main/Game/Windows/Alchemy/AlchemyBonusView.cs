/*
 * Displays one bonus's icon, name, description and owned count, and tints the icon by whether the
 * player owns any. Init must run first, because the count refresh reads the bonus it stores.
 */
using UnityEngine;

namespace Veltafen {
	[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
	[AddComponentMenu("Alchemy/Alchemy Bonus View")]
	public class AlchemyBonusView : MonoBehaviour {
		public SpriteBase icon;
		public SpriteText bonusName;
		public SpriteText bonusCount;
		public SpriteText bonusDescription;

		DataResources.BonusData data;

		public void Init(DataResources.BonusData bonusData) {
			data = bonusData;

			icon.SetTex(data.GetTexture());
			bonusName.Text = data.GetName();
			UpdateIconColor();

			bonusDescription.Text = data.GetDescription();
		}
		
		void UpdateIconColor() {
			// Owned bonuses show at full alpha with their count; unowned ones show at half alpha
			// with an empty label.
			int count = Game.GetInventoryManager().GetBonusManager().GetItemCount(data.GetId());
			if (count > 0) {
				icon.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5882353f, 0.5882353f, 0.5882353f, 1.0f));
			} else {
				icon.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5882353f, 0.5882353f, 0.5882353f, 0.5f));
			}
			if (count > 0) {
				bonusCount.Text = count.ToString();
			} else {
				bonusCount.Text = string.Empty;
			}
		}

		void OnInventoryItemsChanged(string id, int count, InventoryItemType type) {
			// Only bonus changes affect this view, so ingredient and other item changes are
			// ignored.
			if (type == InventoryItemType.bonus) {
				UpdateIconColor();
			}
		}
		
		void OnDestroy() {
			Debug.Log("OnDestroy AlchemyBonusView");
			icon = null;
			bonusName = null;
			bonusCount = null;
			bonusDescription = null;
		}
	}
}
