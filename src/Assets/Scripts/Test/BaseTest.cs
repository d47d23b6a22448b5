namespace Veltafen
{
	// one page of the developer's test menu (TestObject): draws its buttons with GUILayout
	public abstract class BaseTest
	{
		public abstract void OnGUI();
	}
}
