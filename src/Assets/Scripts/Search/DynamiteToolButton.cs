/*
 * Dynamite tool button. Outside the first two tutorial searches, a press spends one dynamite tool
 * and explodes up to three active searchable objects one after another. Without the tool it opens
 * the buy panel instead. Verify checks the inventory, StartEffect runs either the effect or the
 * purchase flow, and CreateToolLight marks the button with light 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Search/Dynamite Tool Button")]
    public class DynamiteToolButton : Singleton<DynamiteToolButton>, IToolObject
	{
		private const string TOOL_ID = "T002";
		
		private void Start()
		{
			this.GetComponent<UIButton>().SetValueChangedDelegate(this.OnClick);
		}
		
		private void OnClick(IUIObject btn)
		{
			ObjectUtils.DeleteToolLights();
			
			// During the first and second tutorial searches, a press only clears the tool lights.
			if (Game.GetManualManager().IsFirstSearch() == false &&
				Game.GetManualManager().IsSecondSearch() == false)
			{
				this.StartEffect();
			}
		}
		
		public bool Verify()
		{
			if (Game.GetPlayer().GetInventoryManager().GetToolManager().HasItem(TOOL_ID))
			{
				return true;
			}
			
			return false;
		}
		
		public void StartEffect()
		{
			if (this.Verify())
			{
				Game.GetGameCountersManager().IncreaseCounter("AC_USE_N_TOOLS", 1);
				
				Game.GetInventoryManager().GetToolManager().RemoveItem(TOOL_ID, 1);
				
		        // The item is removed before the explosions start. GetActiveSearchableObjects(3)
		        // returns at most three objects, and fewer when fewer are active.
		        this.StartCoroutine(this.CorExplode(SearchManager.GetSingleton(false).GetActiveSearchableObjects(3)));
				
				if (XCODE.GetSingleton(false))
				{
					XCODE.GetSingleton(false).SendUseToolEvent(TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel());
				}
			}
			else
			{
				ToolData tool = Res.GetStoreResourceManager().GetToolManager().GetTool(TOOL_ID);
				
				// The buy panel opens only when no window is showing, so a press while a dialog is
				// open does nothing.
				if (Game.GetWindowState().ExistWindows() == false)
				{
					BuyToolPanel.Create(tool);
				}
			}
		}
		
		private IEnumerator CorExplode(List<SearchableObject> objects)
		{
			// The button is disabled while the explosions run, so the tool cannot be spent again
			// mid-sequence. Each object's explosion is awaited before the next one starts.
			this.GetComponent<UIButton>().controlIsEnabled = false;

            foreach (SearchableObject obj in objects)
			{
				yield return this.StartCoroutine(obj.CorExplode(0.2f));
			}
			
			this.GetComponent<UIButton>().controlIsEnabled = true;
		}
		
		public void CreateToolLight()
		{
			// A light is created only if light 2 does not exist yet, so repeated calls do not
			// stack lights.
			if (ToolLight.ExistLight(2) == false)
			{
				ObjectUtils.CreateLightAboveTarget(this.transform, 2);
			}
		}
		
	}
}
