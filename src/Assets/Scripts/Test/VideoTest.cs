namespace Veltafen
{
	using UnityEngine;
	
	public class VideoTest : BaseTest
	{
		public override void OnGUI()
		{
			// the rewarded video is the commerce offer wall
			if(GUILayout.Button("Show Video"))
			{
				MIVIZA_API.showCommerceOfferWall(MIVIZA.COMMERCE_SYSTEM.CHARTBOOST);
			}
		}
	}
}
