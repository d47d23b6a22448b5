/*
 * A search-screen button that spends one T003 tool to pause the search timer. If the player has no
 * such tool, it opens a purchase panel instead.
 */
using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu( "Search/Clock Tool Button" )]
	public class ClockToolButton : Singleton<ClockToolButton>, IToolObject
	{
		private const string TOOL_ID = "T003"; // id предмета "Карманные часы"
		
		private void Start()
		{
			// Each click first clears tool highlights. The effect is skipped during the first and
			// second manual searches and while the timer is already paused, so clicking then
			// spends no tool.
			GetComponent<UIButton>().SetValueChangedDelegate( btn => {
			                                                  ObjectUtils.DeleteToolLights();
			                                                  if ( !Game.GetManualManager().IsFirstSearch() && !Game.GetManualManager().IsSecondSearch() && !Singleton<SearchTimer>.GetSingleton( false ).IsPaused() ) {
				                                                  StartEffect();
			                                                  }
		                                                  } );
		}
		
		public bool Verify()
		{
			if ( Game.GetPlayer().GetInventoryManager().GetToolManager().HasItem( TOOL_ID ) ) {
				return true;
			}
			return false;
		}
		
		public void StartEffect()
		{
			if ( Verify() ) {
				// The tool is removed and the use counted before the timer is paused. The XCODE
				// event is sent only when that singleton is present.
				Game.GetInventoryManager().GetToolManager().RemoveItem( TOOL_ID, 1 );
				Game.GetGameCountersManager().IncreaseCounter( "AC_USE_N_TOOLS", 1 );
				
				if ( Singleton<XCODE>.GetSingleton( false ) ) {
					Singleton<XCODE>.GetSingleton( false ).SendUseToolEvent( TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel() );
				}
				Singleton<SearchTimer>.GetSingleton( false ).PauseTimer( 40f );
			}
			else {
				ToolData toolData = Res.GetStoreResourceManager().GetToolManager().GetTool( TOOL_ID );
				// With any window open, no purchase panel is created and the click has no effect.
				if ( Game.GetWindowState().ExistWindows() ) { // для нормальной работы ожидания загрузки данных. при переходе в комнату
				}
				else {
					BuyToolPanel.Create( toolData );
				}
			}
		}
	}
}
