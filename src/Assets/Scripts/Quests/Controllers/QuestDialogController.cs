/*
 * Keeps one persistent controller that opens a quest owner dialog when a manual-type quest starts
 * or completes. Awake uses a static flag so that only the first instance registers callbacks on
 * the sibling quest started and quest completed handler components and survives scene loads; any
 * later instance destroys itself. OnLevelWasLoaded caches the location type of the new scene. Each
 * start or completion launches CorShowDialog, which polls that cached value once per second and
 * opens the dialog only in a dungeon or hallway, and only when no window or loading panel is open.
 */
using UnityEngine;
using System.Collections;
using Veltafen.Quests;
using Veltafen.DataResources;
using System.Collections.Generic;

namespace Veltafen
{
    [RequireComponent( typeof( QuestStartedHandler ) )]
    public class QuestDialogController : MonoBehaviour
    {
        /// <summary>
        /// Location type of the current scene, refreshed on each level load; CorShowDialog reads it
        /// on every poll.
        /// </summary>
        LocationType lt;
        /// <summary>
        /// Static, so it is shared by every instance for the whole process; once set, any copy of
        /// this component created later (for example by reloading a scene that contains it)
        /// destroys its own game object.
        /// </summary>
        static bool started = false;
        void Awake()
        {
            if ( !started )
            {
                started = true;
                DontDestroyOnLoad( gameObject );
                QuestStartedHandler qsh = GetComponent<QuestStartedHandler>();
                qsh.RegisterAction( OnQuestStarted );
                QuestCompletedHandler qch = GetComponent<QuestCompletedHandler>();
                qch.RegisterAction( OnQuestCompleted );
                StartCoroutine( CorStartNotRunningQuests() );
            }
            else
            {
                Destroy( gameObject );
            }
        }

        void OnLevelWasLoaded()
        {
            // Before the game is initialized, or when there is no scene manager, lt keeps its
            // previous value.
            if ( !Singleton<GameController>.GetSingleton( false ).GameInitialized || Singleton<SceneManager>.GetSingleton( false ) == null)
            { 
                return; 
            }
            lt = Res.GetLocationManager().GetLocationType( Singleton<SceneManager>.GetSingleton( false ).GetSceneId() ); 
        }

        void OnQuestStarted( Quest q )
        {
            if ( q.GetData().GetQuestType() == QuestType.manual )
            {
                print( "story quest started" );
                StartCoroutine( CorShowDialog( q, QuestOwnerPanelType.StartQuest ) );
            }
        }

        void OnQuestCompleted( Quest q )
        {
            if ( q.GetData().GetQuestType() == QuestType.manual )
            {
                StartCoroutine( CorShowDialog( q, QuestOwnerPanelType.CompleteQuest ) );
            }
        }

        /// <summary>
        /// Loops until the dialog can be shown, checking once per second, and exits after creating
        /// exactly one panel; if the player never reaches a dungeon or hallway with no open
        /// windows, the coroutine keeps running. Each pending quest has its own coroutine, so
        /// several dialogs can appear one after another.
        /// </summary>
        IEnumerator CorShowDialog( Quest q, QuestOwnerPanelType type )
        {
            while ( true )
            {
                if ( lt == LocationType.dungeon || lt == LocationType.hallway )
                {
                    if ( Game.GetWindowState() != null && !Game.GetWindowState().ExistWindows() && !Singleton<LoadLevelPanel>.GetSingleton( false ) )
                    {
                        QuestOwnerPanel.Create( q, type );
                        break;
                    }
                }
                yield return new WaitForSeconds( 1.0f );
            }
        }

        IEnumerator CorStartNotRunningQuests()
        {
            while ( true )
            {
                yield return new WaitForSeconds( 10.0f );
            }
        }
    }
}
