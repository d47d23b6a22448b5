/*
 * Magnifier tool button. A press spends one magnifier, except during tutorial steps ms_106 and
 * ms_107, where it is free. It resets the pinch camera and flies a particle effect along a Bezier
 * path from a fixed screen point to the first active searchable object, which is highlighted when
 * the effect arrives. Verify decides availability from the tutorial step first and the inventory
 * second. Without the tool, the button offers the buy panel unless a window is open or the
 * tutorial step forbids it.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Search/Magnifier Tool Button")]
    public class MagnifierToolButton : Singleton<MagnifierToolButton>, IToolObject
	{
		private const string TOOL_ID = "T001";

        private void OnEnable()
        {
            this.GetComponent<UIButton>().SetValueChangedDelegate(
                (IUIObject btn) =>
                {
					// Presses are ignored while any BezierAnimatable exists in the scene. The
					// effect object carries one until it is destroyed a second after arrival, so
					// two highlights cannot overlap.
					if (SceneUtils.FindObjectOfType<BezierAnimatable>() == null)
					{
						ObjectUtils.DeleteToolLights();

						this.StartEffect();
					}
                }
            );
        }

        public bool Verify()
		{
			string curStep = Game.GetManualManager().GetCurrentStep();
			
			// The tutorial step overrides the inventory. Steps ms_106 and ms_107 always allow use,
			// ms_103 to ms_105 always refuse it, and any other step needs the tool in inventory.
			if (curStep == "ms_106" || curStep == "ms_107")
			{
				return true;
			}
			else if (curStep == "ms_103" || curStep == "ms_104" || curStep == "ms_105")
			{
				return false;
			}
			else if (Game.GetPlayer().GetInventoryManager().GetToolManager().HasItem(TOOL_ID))
			{
				return true;
			}
			
			return false;
		}
		
		public void StartEffect()
		{
			if (this.Verify())
			{
				if (PinchManager.GetSingleton(false))
				{
					PinchManager.GetSingleton(false).ResetPinchCamera();
				}
				
				string curStep = Game.GetManualManager().GetCurrentStep();
				
				// The item is deducted only outside ms_106 and ms_107, matching the free use that
				// Verify grants there.
				if (curStep != "ms_106" && curStep != "ms_107")
				{
					Game.GetInventoryManager().GetToolManager().RemoveItem(TOOL_ID, 1);
				}
				
				Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_TOOLS", 1);
				
				if (XCODE.GetSingleton(false))
				{
					XCODE.GetSingleton(false).SendUseToolEvent(TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel());
				}
				
				if (curStep == "ms_106")
				{
					// Notifies the manual that the tutorial's magnifier step was performed.
					Game.GetManualManager().click_on_magnifier_tool_button_when_ms_106();
				}
				
				Vector3 pos = this.GetSelfPinchPosition();
				// Both endpoints get z = -50, so the effect travels at one depth.
				Vector3 posPinch = new Vector3(pos.x, pos.y, -50.0f);
				
				SearchableObject so = SearchManager.GetSingleton(false).GetFirstActiveObject();
				
				// With no active object, the tool is still spent and counted, but no effect is
				// shown.
				if (so)
				{
					Vector3 posSearch = new Vector3(so.transform.position.x, so.transform.position.y, -50.0f);
					
					GameObject effectInstance = (GameObject)Instantiate(PrefabsHolder.GetBezierParticlesPrefab(), posPinch, Quaternion.identity);
					// The effect is put on the Pinch layer.
					effectInstance.layer = LayerMask.NameToLayer("Pinch");
					
					effectInstance.AddComponent<BezierAnimatable>();
					
					// On arrival the emitter stops and the effect object is destroyed one second
					// later. The object is checked again because it may have been destroyed during
					// the flight.
					effectInstance.GetComponent<BezierAnimatable>().Animate (posPinch, posSearch, 1, delegate
					{
						effectInstance.GetComponent<ParticleEmitter>().emit = false;
						
						Destroy(effectInstance, 1.0f);
						
						if (so && so.gameObject)
						{
							so.Highlight();
						}
					});
				}

			}
			else
			{
				if (Game.GetWindowState().ExistWindows() == false)
				{
					string curStep = Game.GetManualManager().GetCurrentStep();
					
					// The buy panel is withheld during steps ms_103, ms_104, ms_105 and ms_206.
					if (curStep != "ms_103" &&
						curStep != "ms_104" &&
						curStep != "ms_105" &&
						curStep != "ms_206")
					{
						ToolData tool = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID);
						
						BuyToolPanel.Create(tool);
					}
				}
			}
		}
		
		private Vector3 GetSelfPinchPosition()
		{
			// The fixed default-space point (1080, -500, -50) is converted into the pinch camera's
			// space, so the effect always starts from the same screen location.
			Vector3 posPinchPoint = SceneUtils.FromDefaultToPinchPoint(new Vector3(1080.0f, -500, -50.0f));
			
			return posPinchPoint;
		}
		
		public void CreateToolLight()
		{
			if (ToolLight.ExistLight(1) == false)
			{
				ObjectUtils.CreateLightAboveTarget(this.transform, 1);
			}
		}


	}
}
