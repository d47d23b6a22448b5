/*
 * Sets the required UIPanelTab's text to the localized string for stringId when Localize runs.
 */
using Veltafen.DataResources;

[UnityEngine.RequireComponent(typeof(UIPanelTab))]
[UnityEngine.AddComponentMenu("Localization/Tab")]
public class LocalizableTab : LocalizableElement
{
	// Methods
	public override void Localize()
	{
		GetComponent<UIPanelTab>().Text = Localization.GetText(this.stringId);
	}
}
