/*
 * Shows a modal panel for a fully collected story collection and, once it is dismissed, opens the
 * regular story collection panel in its place. Create instantiates the prefab, Init fills the
 * nested Controls from the data, and Show registers the window, dims the background and plays the
 * intro transition. Both buttons lead to OnOk, which starts quests that have not started yet and
 * calls Hide. Hide's transition callback unregisters the window, removes the dimming and destroys
 * the panel, and the next panel is created in that callback.
 */
using UnityEngine;

using Veltafen.DataResources;

namespace Veltafen {
	[AddComponentMenu("Quests/Full Story Collection Panel")]
	[RequireComponent( typeof(UIPanel) )]
	public class FullStoryCollectionPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<StoryCollectionData> {
    public const string PANEL_NAME = "FULL_STORY_COLLECTION_PANEL";
  #region Fields
		  public Controls  controls;
      /// <summary>
      /// Each panel has its own darkening layer; Show creates it and Hide's callback destroys it.
      /// </summary>
      private DarkTextureManager dark = new DarkTextureManager();
		#endregion
		
		
		
    [System.Serializable]
    public class Controls : BaseViewControls< StoryCollectionData > {
      public SpriteText  collectionText;
      public SpriteBase  collectionTexture;
      public UIButton    okButton;
      public UIButton    closeButton;
      
      
      
      /// <summary>
      /// The handlers use data and parent, which are inherited members passed to base.Init, so
      /// base.Init must run first.
      /// </summary>
      public override void Init( StoryCollectionData data, IGameObject parent ) {
        base.Init( data, parent );
        
        collectionText.Text = Localization.GetText ( "full_sc_text" );
        collectionTexture.SetTex( data.GetStoryPanelCollectionTextures().GetCollectedTexture() );
        okButton.SetValueChangedDelegate( new EZValueChangedDelegate( OnOk ) );
        // The close button shares OnOk, so closing also starts quests and opens the next panel.
        closeButton.SetValueChangedDelegate( new EZValueChangedDelegate( OnOk ) );
      }
      
      
      private void OnOk( IUIObject btn ) {
        Game.GetQuestManager().RunNotStartedQuests();
        // The next panel is created only in Hide's completion callback, after this panel's dismiss
        // transition has finished.
        parent.GetGameObject().GetComponent<FullStoryCollectionPanel>().Hide( delegate( object t ) {
          StoryCollectionPanel.Create( data.GetId() );
        });
      }
      
      
      public override void Reset() {
        ObjectUtils.SetEmptySpriteTexts ( collectionText );
        collectionTexture.SetTex( TexturesHolder.GetTransparentTexture() );
      }
    }//end class Controls
    
    
    
    public void Init( StoryCollectionData initData ) {
      controls.Init( initData, this );
    }

    public void Show( System.Action completeAction ) {
      Game.GetWindowState().AddWindow( PANEL_NAME );
      
      // The dimming is placed one unit further along z than this panel.
      dark.Create ( StandardPositions.GetCenterVectorOnZ ( transform.position.z + 1.0f ) );
      // The delegate is attached before StartTransition so that it is in place when this
      // transition ends.
      GetComponent<UIPanel>().AddTempTransitionDelegate( delegate( UIPanelBase p, EZTransition t) {
        if ( completeAction != null ) {
          completeAction();
        } 
      } );
      // The sound plays only if a SoundManager singleton is found.
      if ( Singleton<SoundManager>.GetSingleton(false) ) { Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear(); }
      GetComponent<UIPanel>().StartTransition( "Bring In Forward" );
    }
    
    
    public void Hide( System.Action< object > completeAction ) {
      GetComponent<UIPanel>().AddTempTransitionDelegate( delegate( UIPanelBase p, EZTransition t) {
        // Cleanup waits for the dismiss transition, so the window stays registered while the panel
        // animates out.
        Game.GetWindowState().RemoveWindow( PANEL_NAME );
        
        dark.Destroy();
        
        if ( completeAction != null ) { completeAction( null ); }
        Destroy( gameObject );
      } );
      if ( Singleton<SoundManager>.GetSingleton(false) ) { Singleton<SoundManager>.GetSingleton(false).PlayWindowDisappear(); }
      GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
    

    public GameObject GetGameObject() {
      return gameObject;
    }
    
    public static void Create( StoryCollectionData data ) {
      // The panel is spawned at a fixed position; Init must come before Show because Show does not
      // fill the controls.
      GameObject go = (GameObject) Instantiate ( PrefabsHolder.GetFullStoryCollectionPanelPrefab(), new Vector3(0.0f, 120.0f, -45.0f), Quaternion.identity);
      
      go.GetComponent<FullStoryCollectionPanel>().Init( data );
      go.GetComponent<FullStoryCollectionPanel>().Show( null );
    }
	}
}
