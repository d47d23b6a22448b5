/*
 * Builds and runs the reward window for a quest whose goal is finding a collection element. Create
 * spawns the prefab and calls Init, which passes the quest to Controls.Init, and then calls Show.
 * Controls.Init fills the labels and icon from the quest, its objective's element and its silver
 * and exp rewards, and binds the take button. Show and Hide share the window-state entry keyed by
 * PANEL_NAME and the dark backdrop: Show adds both, and Hide removes them once the dismiss
 * transition ends. Taking the reward processes it and then hides the window through its parent.
 */
using UnityEngine;

using Veltafen;
using Veltafen.DataResources;
using Veltafen.Quests;

namespace Veltafen {
  [AddComponentMenu("Quests/Find Collection Element Reward Window")]
  [RequireComponent(typeof(UIPanel))]
  public class FindCollectionElementRewardWindow : MonoBehaviour, IPanel, IGameObject, IHudPanel<Quest> {
    /// <summary>
    /// The same key is added to the window state in Show and removed in Hide, so the two must
    /// match.
    /// </summary>
    public const string PANEL_NAME = "FIND_COLLECTION_ELEMENT_REWARD_WINDOW";
  #region Fields
    public Controls controls;
    /// <summary>
    /// Created in Show and destroyed in Hide's transition callback; it only lives while the window
    /// is open.
    /// </summary>
    private DarkTextureManager dark = new DarkTextureManager();
  #endregion
    
    
    
    
    [System.Serializable]
    public class Controls : BaseViewControls<Quest> {
      public SpriteText    questName;
      public SpriteText    panelText;
      public SpriteText    silverCount;
      public SpriteText    expCount;
      public SpriteBase    collectionElementIcon;
      public UIButton      takeButton;
      
      public SpriteText    expModText;
      public SpriteText    silverModText;
      /// <summary>
      /// Stops the rewards from being processed a second time if the button fires again before the
      /// window is gone.
      /// </summary>
      private bool         taken;
      
      
      public  override void  Init( Quest data, IGameObject parent ) {
        base.Init( data, parent );
        
        questName.Text = data.GetData().GetName();
        // Looked up once and used for both the localized text and the icon texture.
        CollectionElementData ced = Res.GetCollectionDataManager().GetCollectionElementData( data.GetData().GetObjective().GetData().GetElementId() );
        string text = TextUtils.ReplaceVar ( Localization.GetText("find_collection_element_reward_text"), "%element%", ced.GetName() );
        panelText.Text = text;
        
        silverCount.Text = ( (SilverReward) data.GetRewardsManager().GetReward( RewardType.silver ) ).GetCount().ToString();
        expCount.Text = ((ExpReward)data.GetRewardsManager().GetReward( RewardType.exp ) ).GetCount ().ToString();
        collectionElementIcon.SetTex( ced.GetTexture() );
        
        
        // The bonus is the modified value minus the base count. For example, a base of 100 that
        // comes back as 120 gives +20; zero means no modifier applies.
        int expBonus    = GamePlay.GetExpBonusModifiedValue(  ( ( ExpReward) data.GetRewardsManager().GetReward ( RewardType.exp ) ).GetCount() ) - ( (ExpReward) data.GetRewardsManager().GetReward( RewardType.exp ) ).GetCount();
        int silverBonus = GamePlay.GetSilverBonusModifiedValue( ( (SilverReward) data.GetRewardsManager().GetReward( RewardType.silver ) ).GetCount() ) - ( (SilverReward) data.GetRewardsManager().GetReward( RewardType.silver ) ).GetCount();
        
        if ( expBonus != 0 ) {
          // The sign is picked by hand and Abs supplies the magnitude, so -5 shows as "-5" with no
          // doubled sign.
          expModText.Text = ( expBonus > 0 ? "+":"-" ) + System.Math.Abs ( expBonus );
          if ( expBonus > 0 ) {
            expModText.SetColor( new Color( 18.0f/255.0f, 57.0f/255.0f, 18.0f/255.0f, 255/255.0f ) );
          }
          else {
            // Negative bonuses are red and positive ones dark green.
            expModText.SetColor( new Color( 255/255.0f, 0/255.0f, 0/255.0f, 255.0f/255.0f ) );
          }
          
          
        }
        else {
          expModText.Text = string.Empty;
           
          // With no bonus the modifier label is emptied and the count label moves 14 units down in
          // local y.
          expCount.transform.localPosition = new Vector3 ( expCount.transform.localPosition.x, expCount.transform.localPosition.y - 14.0f, expCount.transform.localPosition.z );
        }
        
        
        if ( silverBonus != 0 ) {
          if ( silverBonus > 0 ) {
              silverModText.Text = "+" + System.Math.Abs ( silverBonus );
            silverModText.SetColor( new Color( 18.0f/255.0f, 57.0f/255.0f, 18.0f/255.0f, 255/255.0f ) );
          }
          else {
            silverModText.Text = "-" + System.Math.Abs ( silverBonus );
            
            
            silverModText.SetColor( new Color( 255/255.0f, 0/255.0f, 0/255.0f, 255.0f/255.0f ) );
          }
        }
                  
        
        
        
        else {
          silverModText.Text = string.Empty;
          
          // Same layout rule as for exp; the offset is applied each time Init runs on this object.
          silverCount.transform.localPosition = new Vector3 ( silverCount.transform.localPosition.x, silverCount.transform.localPosition.y - 14.0f, silverCount.transform.localPosition.z );
        }
        
        // OnTake is wired only after every label is filled.
        takeButton.SetValueChangedDelegate( new EZValueChangedDelegate( OnTake ) );
      }
      
      
      public override void  Reset() {

      }
      
      
      private void OnTake( IUIObject btn ) {
        if ( taken )
          return;
        taken = true;
        data.GetRewardsManager().Process();
        
        // Parent is the window that passed itself to Init, so this reaches that window's Hide with
        // no callback.
        parent.GetGameObject().GetComponent<FindCollectionElementRewardWindow>().Hide( null );
      }
    }//end class  Controls
    
    
    public void  Init( Quest initData ) {
      controls.Init( initData, this );
    }
    
    
    
    public void Show( System.Action completeAction ) {
      Game.GetWindowState().AddWindow( PANEL_NAME );
      // The backdrop sits one unit further along z than the panel.
      dark.Create ( StandardPositions.GetCenterVectorOnZ ( transform.position.z + 1.0f ) );
      
      // The callback is added as a temporary transition delegate, so completeAction runs when the
      // appear transition finishes.
      Extensions.Panel ( this ).AddTempTransitionDelegate ( (UIPanelBase p, EZTransition t) => { 
        if ( completeAction != null ) {
          completeAction();
        }
      } );
      
      // The sound plays only when a SoundManager singleton is returned.
      if ( Singleton<SoundManager>.GetSingleton(false) ) { Singleton<SoundManager>.GetSingleton(false).PlayWindowAppear(); }
      Extensions.BringInForward ( Extensions.Panel( this ) );
    }
    
    
    public void Hide( System.Action< object > completeAction ) {
      // Cleanup waits for the dismiss transition. The window stays registered and the backdrop
      // stays visible while the panel animates out, and then the object is destroyed.
      Extensions.Panel ( this ).AddTempTransitionDelegate ( (UIPanelBase p, EZTransition t) => { 
        Game.GetWindowState().RemoveWindow( PANEL_NAME );
        dark.Destroy();
        
        if ( completeAction != null ) { completeAction( null ); }
        Destroy( gameObject );
      } );
      
      if ( Singleton<SoundManager>.GetSingleton(false) ) { Singleton<SoundManager>.GetSingleton(false).PlayQuestFinish(); }
      Extensions.DismissForward ( Extensions.Panel( this ) );      
    }  
    
    
    public GameObject GetGameObject() {
      return gameObject;
    }
    
    /// <summary>
    /// The prefab is spawned at a fixed position. Init has to run before Show so the controls are
    /// filled when the panel appears.
    /// </summary>
    public static void Create( Quest quest ) {
      GameObject go = (GameObject) Instantiate ( PrefabsHolder.GetFindCollectionElementPanelPrefab(), new Vector3(0.0f, 120.0f, -30.0f), Quaternion.identity);
      
      go.GetComponent<FindCollectionElementRewardWindow>().Init( quest );
      go.GetComponent<FindCollectionElementRewardWindow>().Show( null );
    }
  }
}
