/*
 * Base for localization components. Subclasses write Localization.GetText(stringId) into their
 * widget, and the three flags choose whether Awake, OnEnable or Start triggers that; all default
 * to off.
 */
using Veltafen.DataResources;

public abstract class LocalizableElement : UnityEngine.MonoBehaviour
{
	// Fields
	public string stringId;
	public bool localizeOnEnable = false;
	public bool localizeOnAwake = false;
	public bool localizeOnStart = false;

	// Methods
	public abstract void Localize();

	private void OnEnable()
	{
		if (localizeOnEnable)
		{
			Localize();
		}
	}

	private void Start()
	{
		if (localizeOnStart)
		{
			Localize();
		}
	}

	private void Awake()
	{
		if (localizeOnAwake)
		{
			this.Localize();
		}
	}
}
