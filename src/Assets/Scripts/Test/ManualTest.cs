/*
 * A test-menu page that starts the manual's current step with no callback, or skips the manual.
 */
namespace Veltafen
{
	using UnityEngine;
	
	public class ManualTest : BaseTest
	{
		public override void OnGUI()
		{
			if(GUILayout.Button("Start Current Step"))
			{
				Game.GetManualManager().StartCurrentStep(null);
			}
			
			if(GUILayout.Button("Skip Manual"))
			{
				Game.GetManualManager().SkipManual();
			}
		}
	}
}
