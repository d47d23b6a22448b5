/*
 * Keeps two pulsing notifier icons in step with player state, only in apartment or hallway
 * locations. The health icon shows when health is at or below 40% of the maximum, and the tools
 * icon shows when the inventory holds no tools. Stat and inventory handlers are registered only
 * when MakePersistent returns true for the shared static flag. Events recheck the icons half a
 * second later, and every level load rechecks both once the game controller is initialized.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;
using Veltafen.PlayerAPI;

namespace Veltafen
{
	[AddComponentMenu("Update12/Health Tools Notifier")]
	[RequireComponent(typeof(PlayerStatsChangedHandler))]
	[RequireComponent(typeof(PlayerInventoryItemsChangedCount))]
	public class HealthToolsNotifier : MonoBehaviour 
	{
		[SerializeField]
		private HealthToolsNotifierIconPanel healthIcon;
		[SerializeField]
		private HealthToolsNotifierIconPanel toolsIcon;
		
		/// <summary>
		/// The handler does nothing while any window is open. Otherwise it opens the inventory on
		/// the food tab if food is owned, or the shop on that tab if not.
		/// </summary>
		private static System.Action healthClickAction = () =>
		{
			if(Game.GetWindowState().ExistWindows()) return;
			
			if(Game.GetInventoryManager().GetFoodManager().HasAnyItems())
			{
				Inventory.Create(OpenedTabType.Foods);
			}
			else
			{
				Shop.Create(OpenedTabType.Foods);				
			}
		};
		
		private static System.Action toolsClickAction = () =>
		{
			if(Game.GetWindowState().ExistWindows()) return;
			Shop.Create(OpenedTabType.Tools);
		};
		
		private static bool created = false;
		
		private void Awake()
		{
			if(ObjectUtils.MakePersistent(gameObject, ref created))
			{
				GetComponent<PlayerStatsChangedHandler>().RegisterAction(OnPlayerStatsChanged);
				GetComponent<PlayerInventoryItemsChangedCount>().RegisterAction(OnInventoryChanged);				
				
				healthIcon.Init(healthClickAction);
				toolsIcon.Init(toolsClickAction);
			}
		}
		
		private void OnLevelWasLoaded(int lvl)
		{
			if(Singleton<GameController>.GetSingleton(false) != null && Singleton<GameController>.GetSingleton(false).GameInitialized && Singleton<SceneManager>.GetSingleton(false) != null)
			{
				UpdateTools();				
				UpdateHealth();
			}
		}
		
		private void OnPlayerStatsChanged(PlayerStatsParam param)
		{
			if(param.StatsType == StatsType.health)
			{
				StartCoroutine(CorUpdateHealth());
			}
		}
		
		private void OnInventoryChanged(string id, int count, InventoryItemType itemType)
		{
			if(itemType == InventoryItemType.tool)
			{
				//show or hide tool icon
				StartCoroutine(CorUpdateTools());
			}
		}
		
		private IEnumerator CorUpdateHealth()
		{
			// The check runs 0.5 s after the event and reads health as it is at that time, not the
			// value in the event.
			yield return new WaitForSeconds(0.5f);
			UpdateHealth();
		}
		
		private IEnumerator CorUpdateTools()
		{
			yield return new WaitForSeconds(0.5f);
			UpdateTools();
		}
	
		private void UpdateHealth()
		{
			int maxHealth = GamePlay.GetMaxHealth();
			int curHealth = Game.GetPlayerStats().GetHealth();
			
			if(IsValidLocationForIcons())
			{				
				// The cast truncates the threshold. A maximum of 100 gives 40, so 40 health shows
				// the icon and 41 hides it. A maximum of 7 gives 2.8, which becomes 2.
				if(curHealth <= (int)((float)maxHealth * 0.4f))
				{
					if(!healthIcon.IsVisible())
					{
						healthIcon.Show();					
					}
				}
				else
				{
					if(healthIcon.IsVisible())
					{
						healthIcon.Hide();					
					}
				}		
			}
			else
			{
				if(healthIcon.IsVisible())
				{
					healthIcon.Hide();					
				}
			}	
		}
		
		private void UpdateTools()
		{			
			int toolsCount = Game.GetInventoryManager().GetTotalToolsCount();
			
			// The icon shows only when no tools remain and the location allows icons; any other
			// case hides it.
			if(toolsCount == 0 && IsValidLocationForIcons())
			{
				if(!toolsIcon.IsVisible())
				{				
					toolsIcon.Show();
				}
			}
			else
			{
				if(toolsIcon.IsVisible())
				{				
					toolsIcon.Hide();
				}
			}	
		}
		
		private bool IsValidLocationForIcons()
		{
			// Each singleton is checked before use, since the scene id comes from the
			// SceneManager; missing either one counts as an invalid location.
			if(!Singleton<GameController>.GetSingleton(false))
			{
				return false;
			}
			
			if(!Singleton<SceneManager>.GetSingleton(false))
			{
				return false;
			}
			
			if(!Singleton<GameController>.GetSingleton(false).GameInitialized)
			{
				return false;
			}
			
			LocationType type = Res.GetLocationManager().GetLocationType(
				Singleton<SceneManager>.GetSingleton(false).GetSceneId());
			
			return type == LocationType.apartment || type == LocationType.hallway;
		}
	}
}
