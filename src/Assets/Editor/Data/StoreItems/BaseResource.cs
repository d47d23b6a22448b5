namespace Veltafen.DataResources
{
	// the base of the store's "different" items (weapons, charge elements)
	public abstract class BaseResource
	{
	}
}
