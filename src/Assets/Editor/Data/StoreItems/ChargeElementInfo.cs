namespace Veltafen.DataResources
{
	// a charge element and how many of it a charge needs
	public class ChargeElementInfo
	{
		private ChargeElementData data;
		private int count;

		public ChargeElementInfo(ChargeElementData data, int count)
		{
			this.data = data;
			this.count = count;
		}

		public string GetId() { return data.GetId(); }

		public int GetCount() { return count; }

		public ChargeElementData GetData() { return data; }
	}
}
