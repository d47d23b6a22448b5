/*
 * Serializable set of store item widgets, with data and parent fields for subclasses. Reset blanks
 * the texts, shows transparent item and money textures, unhooks and hides the buy button, and
 * clears data and parent.
 */
using System;
using Veltafen;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen {
	[Serializable]
	public class StoreViewControls<T> {
		public SpriteText nameText;
		public SpriteText descriptionText;
		public SpriteText priceText;
		public UIButton buyButton;
		public SpriteBase viewSprite;
		public SpriteBase moneySprite;
		
		protected T data;
		protected IGameObject parent;
		
		public virtual void Init(T data, IGameObject parent) {}

		public void DeactivateBuyButton() {
			buyButton.gameObject.SetActiveRecursively(false);
		}
		
		public virtual void Reset() {
			if (nameText)
				nameText.Text = string.Empty;
			if (descriptionText)
				descriptionText.Text = string.Empty;
			if (priceText)
				priceText.Text = string.Empty;
			// Unlike the other widgets, buyButton is used without a check, so it must be assigned
			// before Reset runs.
			buyButton.SetValueChangedDelegate(null);
			buyButton.gameObject.SetActiveRecursively(false);
			if (viewSprite) {
				viewSprite.SetTexture(TexturesHolder.GetTransparentTexture());
				viewSprite.SetUVs(new Rect(0, 0, 1, 1));
			}
			if (moneySprite) {
				moneySprite.SetTexture(TexturesHolder.GetTransparentTexture());
				moneySprite.SetUVs(new Rect(0, 0, 1, 1));
			}
			
			data = default(T);
			parent = null;
		}
	}
}
