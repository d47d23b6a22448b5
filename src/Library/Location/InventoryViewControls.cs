/*
 * Serializable set of inventory item widgets. Init is an empty hook for subclasses. Reset blanks
 * the texts, disables and unhooks the use button, and shows a transparent texture, skipping any
 * widget left unassigned.
 */
using System;
using Veltafen;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen {
	[Serializable]
	public class InventoryViewControls<T> {
		public SpriteText nameText;
		public SpriteText countText;
		public UIButton useButton;
		public SpriteBase viewSprite;
		public SpriteText descriptionText;

		public virtual void Init(T data, IGameObject parent) {}

		/// <summary>
		/// Deactivates the button's whole GameObject hierarchy, whereas Reset only disables the
		/// control.
		/// </summary>
		public void DeactivateUseButton() {
			useButton.gameObject.SetActiveRecursively(false);
		}

	    public virtual void Reset() {
	        if (nameText)
	            nameText.Text = string.Empty;
	        if (countText)
	            countText.Text = string.Empty;
	        if (useButton)
	        {
	            useButton.controlIsEnabled = false;
	            useButton.SetValueChangedDelegate(null); 
	        }
	        if (viewSprite)
	        {
	            viewSprite.SetTexture(TexturesHolder.GetTransparentTexture());
	            viewSprite.SetUVs(new Rect(0, 0, 1, 1));
	        }
	        if (descriptionText)
	            descriptionText.Text = string.Empty;
	    }
	}
}
