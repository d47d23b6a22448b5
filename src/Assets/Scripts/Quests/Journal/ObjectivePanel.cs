/*
 * Popup shown for a quest whose objective is a story collection element. Create instantiates the
 * prefab, Init fills the controls from the quest, and Show registers the window, adds a dark
 * overlay and plays the entry transition. Both the take button and the close button go through
 * OnTake, which adds the element to the player's collection, runs the quest's actions and then
 * calls Hide. After the dismiss transition, Hide unregisters the window, removes the overlay and
 * runs the callback, which starts the remaining quests and may open the full collection panel; the
 * object is then destroyed. OnDestroy releases the control references and unloads the prefab.
 */
using UnityEngine;
using Veltafen.Quests;

namespace Veltafen
{
    [AddComponentMenu("Quests/Objective Panel")]
    [RequireComponent( typeof( UIPanel ) )]
    public class ObjectivePanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<Quest>
    {
        /// <summary>
        /// Name registered in the window state while the panel is open; QuestDialogController will
        /// not show its dialog while any window is registered.
        /// </summary>
        public const string PANEL_NAME = "OBJECTIVE_PANEL";

        [System.Serializable]
        public class Controls : BaseViewControls<Quest>
        {
            public SpriteText objectiveDescription;
            public SpriteBase objectiveIcon;
            public UIButton takeButton;
            public UIButton closeButton;

            public override void Init( Quest data, IGameObject parent )
            {
                base.Init( data, parent );

                // If any step in this chain fails, the failure is only logged, and the text, icon
                // and button handlers stay unset.
                Objective objective = data.GetData().GetObjective();
                if ( objective != null )
                {
                    Objective o = objective as Objective;
                    if ( o != null )
                    {
                        if ( o.GetData().GetObjectiveType() == ObjectiveType.story_collection_element )
                        {
                            string elementId = o.GetData().GetElementId();
                            DataResources.StoryCollectionElementData element = DataResources.Res.GetStoryCollectionManager().GetElement( elementId );
                            if ( element != null )
                            {
                                // The %element% placeholder in the objective's reward text is
                                // replaced with the element's name.
                                string text = TextUtils.ReplaceVar( o.GetData().GetRewardText(), "%element%", element.GetName() );
                                this.objectiveDescription.Text = text;
                                this.objectiveIcon.SetTex( o.GetData().GetTexture() );

                                // Both buttons share one handler, so closing the panel also
                                // collects the element and runs the actions.
                                this.takeButton.SetValueChangedDelegate( this.OnTake );
                                this.closeButton.SetValueChangedDelegate( this.OnTake );
                            }
                            else
                            {
                                UnityEngine.Debug.LogError( "Story collection element data for objective of quest: " + data.GetData().GetId() + " is null " );
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogError( "Objective type for quest: " + data.GetData().GetId() + " not equals story_collection_element " );
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError( "NamedTexture dont cast to Objective!" );
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError( "Objective for quest: " + data.GetData().GetId() + " is null " );
                }
            }

            public override void Reset()
            {
                
            }

            private void OnTake( IUIObject btn )
            {
				UnityEngine.Debug.Log( "ObjectivePanel OnTake()" );
                // Reads the objective again from the quest at click time, rather than keeping the
                // values used in Init.
                DataResources.ObjectiveData objectiveData = this.data.GetData().GetObjective().GetData();
				UnityEngine.Debug.Log( "ObjectiveData " + objectiveData.GetElementId() + " " + objectiveData.GetName() + " " + objectiveData.GetId() );
                if ( objectiveData.GetObjectiveType() == ObjectiveType.story_collection_element )
                {
                    Game.GetPlayerStoryCollectionManager().AddElement( objectiveData.GetElementId() );
                    // Runs the quest's regular actions, not its start actions, so effects such as
                    // starting another quest or changing the chapter happen before the panel is
                    // hidden.
                    this.data.GetActionsManager().ExecAll();
					UnityEngine.Debug.Log( "after ExecAll()" );
                }
                // The rest is deferred until the dismiss transition ends. By then any set_chapter
                // action has already run, so the collection check uses the chapter as updated by
                // those actions.
                this.parent.GetGameObject().GetComponent<ObjectivePanel>().Hide( (t) => {
                    Game.GetQuestManager().RunNotStartedQuests(); 
					UnityEngine.Debug.Log( "after RunNotStartedQuests()" );
                    DataResources.StoryCollectionData collection = DataResources.Res.GetStoryCollectionManager().GetCollectionForChapter( Game.GetGameState().GetChapter() );
					UnityEngine.Debug.Log( collection.GetName() );
                    if ( Game.GetPlayerStoryCollectionManager().IsFullCollection( collection.GetId() ) )
                    {
                        FullStoryCollectionPanel.Create( collection );
                    }
                } );
            }
        }

        public Controls controls;
        /// <summary>
        /// Overlay created in Show and destroyed when Hide's transition completes.
        /// </summary>
        private DarkTextureManager dark = new DarkTextureManager();

        public void Init( Quest initData )
        {
            this.controls.Init( initData, this );
        }

        public void Show( System.Action completeAction )
        {
            // Registered before the transition starts, so ExistWindows is already true while the
            // panel animates in.
            Game.GetWindowState().AddWindow( PANEL_NAME );
			
            // The overlay is centered at the panel's z position plus 1.
            this.dark.Create( StandardPositions.GetCenterVectorOnZ( this.transform.position.z + 1.0f ) );

            // completeAction runs when the entry transition finishes, not right away; Create
            // passes null, so nothing runs.
            this.GetComponent<UIPanel>().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => {
				if (completeAction != null) {
					completeAction();
				}
            } );
            if ( Singleton<SoundManager>.GetSingleton( false ) )
            {
                Singleton<SoundManager>.GetSingleton( false ).PlayWindowAppear();
            }
            this.GetComponent<UIPanel>().StartTransition( "Bring In Forward" );
        }

        /// <summary>
        /// When the dismiss transition ends, the steps run in a fixed order: unregister the window,
        /// destroy the overlay, run the callback with a null argument, then destroy this game
        /// object.
        /// </summary>
        public void Hide( System.Action<object> completeAction )
        {
            this.GetComponent<UIPanel>().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => {
                Game.GetWindowState().RemoveWindow( PANEL_NAME );
                this.dark.Destroy();
                if ( completeAction != null )
                {
                    completeAction( null );
                }
                GameObject.Destroy( this.gameObject );
            } );
            if ( Singleton<SoundManager>.GetSingleton( false ) )
            {
                Singleton<SoundManager>.GetSingleton( false ).PlayQuestFinish();
            }
            this.GetComponent<UIPanel>().StartTransition( "Dismiss Forward" );
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        public static void Create( Quest quest )
        {
            // Always spawns at a fixed position.
            GameObject instance = ( GameObject ) GameObject.Instantiate( PrefabsHolder.GetObjectivePanelPrefab(), new Vector3( 0.0f, 120.0f, -45.0f ), Quaternion.identity );
            instance.GetComponent<ObjectivePanel>().Init( quest );
            instance.GetComponent<ObjectivePanel>().Show( null );
        }

        /// <summary>
        /// Clears the control references and unloads the objective panel prefab from PrefabsHolder
        /// when this instance is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            this.dark = null;
            this.controls.objectiveDescription = null;
            this.controls.objectiveIcon = null;
            this.controls.takeButton = null;
            this.controls.closeButton = null;
            this.controls = null;
            PrefabsHolder.UnloadObjectivePanelPrefab();
        }
    }
}
