/// <summary>
/// Radio button.
/// </summary>
public interface IRadioButton
{
	bool Value { get; set; }
	/// <summary>
	/// The lowercase name matches UnityEngine.Object.name, so a component can implement it.
	/// </summary>
	string name { get; set; }
}
