/*
 * A search-screen button that, once the player agrees in a confirmation dialog, spends one T004
 * tool to end the current search as a success. If the player has no such tool, it opens a purchase
 * panel instead.
 */
using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu( "Search/Clover Tool Button" )]
	public class CloverToolButton : Singleton<CloverToolButton>, IToolObject
	{
		private const string TOOL_ID = "T004"; // id предмета "Подкова для хорошей удачи"
		
		private void Start()
		{
			GetComponent<UIButton>().SetValueChangedDelegate( btn => {
			                                                  ObjectUtils.DeleteToolLights();
			                                                  // Only the first and second manual searches block
			                                                  // the effect here. Unlike the clock button, there is
			                                                  // no paused-timer check.
			                                                  if ( !Game.GetManualManager().IsFirstSearch() && !Game.GetManualManager().IsSecondSearch() ) {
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
				// Nothing is spent until this positive action runs, so declining the dialog keeps
				// the tool. On agree, the use is counted, one tool is removed, and the search is
				// ended with success status; the XCODE event follows only when that singleton
				// exists.
				var onAgreeDelegate = new System.Action<object>( t => {
				                                                 Game.GetGameCountersManager().IncreaseCounter( "AC_USE_N_TOOLS", 1 );
				                                                 Game.GetInventoryManager().GetToolManager().RemoveItem( TOOL_ID, 1 );
				                                                 Singleton<SearchManager>.GetSingleton( false ).EndSearch( SearchResultStatus.success, 0.01f );
				                                                 
				                                                 if ( Singleton<XCODE>.GetSingleton( false ) ) {
					                                                 Singleton<XCODE>.GetSingleton( false ).SendUseToolEvent( TOOL_ID, Settings.GetGameVersion(), Game.GetPlayerStats().GetLevel() );
				                                                 }
				                                                 
			                                                 } );
				// The dialog's title and text come from localization, and its image is the tool's
				// store texture. The CompleteRoom dialog type is passed.
				var confirmDialogData = new ConfirmDialog.InitData(){ DialogTitle = Localization.GetText( "confirm_dialog_clover_use_title" ),
				                      DialogText = Localization.GetText( "confirm_dialog_clover_use_text" ),
				                      DialogImage = Res.GetStoreResourceManager().GetToolManager().GetTool( TOOL_ID ).GetTexture(),
				                      DialogType = ConfirmDialog.DialogType.CompleteRoom,
				                      PositiveAction = onAgreeDelegate,
				                      NegativeAction = null };
				ConfirmDialog.ShowDialog( confirmDialogData );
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
