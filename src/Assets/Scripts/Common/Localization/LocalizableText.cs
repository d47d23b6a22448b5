/*
 * Sets the required SpriteText's text to the localized string for stringId; the base-class flags
 * decide when this happens.
 */
using Veltafen.DataResources;
using UnityEngine;

[UnityEngine.RequireComponent(typeof(SpriteText))]
[UnityEngine.AddComponentMenu("Localization/Text")]
public class LocalizableText : LocalizableElement
{
	// Methods
	public override void Localize()
	{
		GetComponent<SpriteText>().Text = Localization.GetText(this.stringId);
	}
}
