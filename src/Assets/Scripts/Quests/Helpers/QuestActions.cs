/*
 * Quest actions are small commands that QuestActionsManager.ExecAll runs in list order.
 * QuestActionsReader builds them from XML "action" elements, where the name attribute selects the
 * action type and the value attribute supplies its single argument. Each Exec calls the global
 * game state or quest manager directly: to set the chapter or game mode, to start a quest, to run
 * a quest manually, or to log a debug line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Veltafen;

namespace Veltafen.Quests
{
    
    /// <summary>
    /// Base class for all actions.
    /// </summary>
    public abstract class QuestAction
    {
       
        public abstract void Exec();
    }

    public class SetChapterAction : QuestAction
    {
        int chapter = 0;

        public SetChapterAction( int ch )
        {
            this.chapter = ch;
        }

        public override void Exec()
        {
            // Changes the chapter in the global game state; ObjectivePanel later uses that chapter
            // to pick the story collection it checks.
            Game.GetGameState().SetChapter( this.chapter );
        }

    }

    public class SetGameModeAction : QuestAction
    {
        GameMode mode;

        public SetGameModeAction( GameMode mode )
        {
            this.mode = mode;
        }
        public override void Exec()
        {
            Game.GetGameState().SetGameMode( this.mode );
        }
    }
    /// <summary>
    /// start quest.value - id of quest.
    /// </summary>
    public class StartQuestAction : QuestAction
    {
        string questId;

        public StartQuestAction( string questId )
        {
            this.questId = questId;
        }

        /// <summary>
        /// Starts the quest through the quest manager first and logs afterwards, so the log line
        /// appears only if StartQuest returns normally.
        /// </summary>
        public override void Exec()
        {
            Game.GetQuestManager().StartQuest( questId );
            UnityEngine.Debug.Log("START QUEST ACTION: " + questId);
        }
    }
    /// <summary>
    /// DebugAction. value - id of quest.
    /// </summary>
    public class DebugAction : QuestAction
    {
        string questId;
        public DebugAction( string qId )
        {
            this.questId = qId;
        }
        public override void Exec()
        {
            Debug.Log( "quest " + this.questId + " is completed" );
        }

    }

    /// <summary>
    /// Start manual quest.
    /// </summary>
    public class StartQuestManuallyAction : QuestAction
    {
        string questId;

        public StartQuestManuallyAction( string questId )
        {
            this.questId = questId;
        }

        public override void Exec()
        {
            // Goes through the manual quest helper instead of StartQuest.
            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually( this.questId );
        }
    }

    public class StartManualQuestManuallyAction : QuestAction
    {
        string questId;

        public StartManualQuestManuallyAction( string questId )
        {
            this.questId = questId;
        }

        public override void Exec()
        {
            // Does the same as StartQuestManuallyAction, but does nothing once the game state
            // reports that the story was already restarted.
            if(!Game.GetGameState().IsStoryAllreadyRestarted())
            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually( this.questId );
        }
    }

    /// <summary>
    /// Action reader.
    /// </summary>
    public class QuestActionsReader
    {
        /// <summary>
        /// Reads only the direct children of parent whose name is "action"; unknown name values are
        /// skipped silently. A missing name or value attribute makes the attribute lookup return
        /// null and throws a NullReferenceException. For example, &lt;action name="set_chapter"
        /// value="3"/&gt; produces a SetChapterAction for chapter 3, and a non-numeric value there
        /// makes int.Parse throw.
        /// </summary>
        public List<QuestAction> Read( XmlNode parent )
        {
            List<QuestAction> result = new List<QuestAction>();
            foreach ( XmlNode node in parent.ChildNodes )
            {
                if ( node.Name == "action" )
                {
                    switch ( node.Attributes["name"].Value )
                    {
                        case "set_game_mode":
                            // Enum.Parse here is case-sensitive, so the value must match a
                            // GameMode member name exactly, or an ArgumentException is thrown.
                            result.Add( new SetGameModeAction( ( GameMode ) System.Enum.Parse( typeof( GameMode ), node.Attributes["value"].Value ) ) );
                            break;
                        case "debug":
                            result.Add( new DebugAction( node.Attributes["value"].Value ) );
                            break;
                        case "set_chapter":
                            int chapter = int.Parse( node.Attributes["value"].Value );
                            result.Add( new SetChapterAction( chapter ) );
                            break;
                        case "start_quest":
                            string questId = node.Attributes["value"].Value;
                            result.Add( new StartQuestAction( questId ) );
                            break;
                        case "start_quest_manually":
                            string questIdManually = node.Attributes["value"].Value;
                            result.Add( new StartQuestManuallyAction( questIdManually ) );
                            break;
                        case "start_manual_quest_manually":
                            string questIdManual = node.Attributes["value"].Value;
                            result.Add( new StartManualQuestManuallyAction( questIdManual ) );
                            break;
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Quest actions manager.
    /// </summary>
    public class QuestActionsManager
    {

        List<QuestAction> actions;

        public QuestActionsManager( List<QuestAction> actions )
        {
            this.actions = actions;
        }

        public List<QuestAction> GetActions()
        {
            return this.actions;
        }

        /// <summary>
        /// Runs the actions in list order; an exception in one action stops the rest.
        /// </summary>
        public void ExecAll()
        {
            foreach ( QuestAction elem in this.actions )
            {
                elem.Exec();
            }
        }
    }
}
