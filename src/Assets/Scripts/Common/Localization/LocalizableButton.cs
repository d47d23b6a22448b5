/*
 * Sets the required UIButton's text to the localized string for stringId when Localize runs.
 */
using Veltafen.DataResources;

[UnityEngine.AddComponentMenu("Localization/Button")]
[UnityEngine.RequireComponent(typeof(UIButton))]
public class LocalizableButton : LocalizableElement
{
	public override void Localize()
	{
		GetComponent<UIButton>().Text = Localization.GetText(this.stringId);
	}
}
