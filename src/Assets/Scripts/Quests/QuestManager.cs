/*
 * Holds every quest read from Data/quests and moves each one from not_started to running and from
 * running to completed, either when its start or complete conditions hold or when another quest's
 * action asks. Run and Complete are the two steps all these paths go through: each sets the
 * status, executes the quest's actions and sends the quest message. Progress from the game reaches
 * the running quests as counters. The whole list is written and read back through SaveManager,
 * each saved entry matched to its quest by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Veltafen.Achievments;

namespace Veltafen.Quests
{
    public class QuestManager : ISaveableObject, ISaveable<QuestManager.SaveInfo>
    {
        // named apart from Quest.SaveData: the XML serializer of the save needs distinct type names
        public class SaveInfo
        {
            public List<Quest.SaveData> quests;
        }

        /// <summary>
        /// Set once in the constructor, in the XML's order; every lookup and pass below walks it in
        /// that order.
        /// </summary>
        private List<Quest> quests;

        private ManualQuestHelper manualQuestHelper;

        // reads Data/quests; the quest info (owners, journal entries, objectives) must be loaded first
        public QuestManager()
        {
            TextAsset resource = Resources.Load( "Data/quests", typeof( TextAsset ) ) as TextAsset;
            XmlDocument xml = new XmlDocument();
            // With no resolver, the parser fetches no external DTD or entity that the text might
            // name.
            xml.XmlResolver = null;
            xml.LoadXml( resource.text );
            // Each quest starts in the default state; saved progress is laid over it only when
            // Load runs.
            this.quests = new QuestReader().Read( xml.DocumentElement );
            this.manualQuestHelper = new ManualQuestHelper( this );
        }

        public List<Quest> GetQuests()
        {
            return this.quests;
        }

        public Quest GetQuest( string id )
        {
            // A linear scan: if two quests share an id the first one wins, and an unknown id gives
            // null, which the callers below treat as nothing to do.
            foreach ( Quest q in this.quests )
            {
                if ( q.GetId() == id )
                    return q;
            }
            return null;
        }

        public List<Quest> GetRunningQuests()
        {
            List<Quest> result = new List<Quest>();
            foreach ( Quest q in this.quests )
            {
                if ( q.IsRunning() )
                    result.Add( q );
            }
            return result;
        }

        public List<Quest> GetRunningSideQuests()
        {
            List<Quest> result = new List<Quest>();
            foreach ( Quest q in GetRunningQuests() )
            {
                // Side quests are the running ones that are neither story nor
                // charge_story_collection quests.
                if ( !q.IsStory() && q.GetQuestType() != QuestType.charge_story_collection )
                    result.Add( q );
            }
            return result;
        }

        public bool IsCompleted( string id )
        {
            Quest q = GetQuest( id );
            // False for an unknown id as well as for a quest in any status other than completed.
            return q != null && q.GetState().GetStatus() == QuestStatus.completed;
        }

        public bool IsRunning( string id )
        {
            Quest q = GetQuest( id );
            return q != null && q.IsRunning();
        }

        public ManualQuestHelper GetManualQuestHelper()
        {
            return this.manualQuestHelper;
        }

        private void Run( Quest q )
        {
            // The status is set to running before the started message goes out and before the
            // start actions execute; nothing is saved here, the callers decide when.
            q.SetStatus( QuestStatus.running );
            MessageSender.SendQuestStartedMessage( q );
            q.GetStartActionsManager().ExecAll();
            Debug.Log( string.Format( "QUEST STARTED: {0}  {1}", q.GetId(), q.GetQuestType() ) );
        }

        private void Complete( Quest q )
        {
            // The quest is marked completed before its actions execute and the completed message
            // is sent. Only side_kill_enemy, side_explore_room, side_find_collection_element and
            // help_patient add 1 to the completed side quests counter; tutorial and story quests
            // do not.
            q.MarkCompleted();
            q.GetActionsManager().ExecAll();
            MessageSender.SendQuestCompletedMessage( q );
            if ( q.GetQuestType() == QuestType.side_kill_enemy || q.GetQuestType() == QuestType.side_explore_room
                || q.GetQuestType() == QuestType.side_find_collection_element || q.GetQuestType() == QuestType.help_patient )
            {
                Game.GetGameCountersManager().IncreaseCounter( GameCountersManager.AC_COMPLETE_N_SIDE_QUESTS, 1 );
            }
            Debug.Log( string.Format( "QUEST COMPLETED: {0}  {1}", q.GetId(), q.GetQuestType() ) );
        }

        // starts the quest (an action of another quest)
        public void StartQuest( string id )
        {
            Quest q = GetQuest( id );
            // Only a not_started quest starts here, and its start conditions are not checked; a
            // running or completed quest, or an unknown id, is left as it is.
            if ( q != null && q.GetState().GetStatus() == QuestStatus.not_started )
            {
                Run( q );
            }
        }

        // starts the quest whatever its state and conditions
        public void ForceRunQuest( string id )
        {
            Quest q = GetQuest( id );
            if ( q != null )
            {
                // The state is reset first, so even a running or completed quest goes through Run
                // again and sends its started message once more.
                q.GetState().Reset();
                Run( q );
            }
        }

        public void RunNotStartedQuests()
        {
            // Checks the start conditions of every not_started quest once and saves once if at
            // least one started; a quest earlier in the list is not checked again in the same
            // pass.
            bool started = false;
            // The loop goes over a copy, so a change to the list while quests run their actions
            // would not break the enumeration.
            foreach ( Quest q in new List<Quest>( this.quests ) )
            {
                if ( q.GetState().GetStatus() == QuestStatus.not_started && q.GetStartManager().AllConditionsIsValid() )
                {
                    Run( q );
                    started = true;
                }
            }
            if ( started )
            {
                Game.Save();
            }
        }

        public void RunStoryQuest()
        {
            // Like RunNotStartedQuests but limited to story and charge_story_collection quests,
            // and nothing is saved here.
            foreach ( Quest q in this.quests )
            {
                if ( ( q.IsStory() || q.GetQuestType() == QuestType.charge_story_collection )
                    && q.GetState().GetStatus() == QuestStatus.not_started && q.GetStartManager().AllConditionsIsValid() )
                {
                    Run( q );
                }
            }
        }

        public void CompleteQuests( QuestType type )
        {
            // Completes every running quest of the given type whose complete conditions hold, then
            // saves once if any did: two running side_kill_enemy quests with one meeting its
            // conditions give one Complete and one Game.Save.
            bool completed = false;
            foreach ( Quest q in new List<Quest>( this.quests ) )
            {
                if ( q.GetQuestType() == type && q.IsRunning() && q.GetCompleteManager().AllConditionsIsValid() )
                {
                    Complete( q );
                    completed = true;
                }
            }
            if ( completed )
            {
                Game.Save();
            }
        }

        public void CompleteTutorialQuests( string action )
        {
            foreach ( Quest q in new List<Quest>( this.quests ) )
            {
                // Unlike CompleteQuests, the conditions are checked against the action's name, and
                // the game is saved after each tutorial quest that completes rather than once at
                // the end.
                if ( q.GetQuestType() == QuestType.tutorial && q.IsRunning() && q.GetCompleteManager().AllConditionsIsValidWithActionName( action ) )
                {
                    Complete( q );
                    Game.Save();
                }
            }
        }

        public void IncreaseCounterOnRunningStoryQuests()
        {
            foreach ( Quest q in GetRunningQuests() )
            {
                // Only IsStory quests count here; charge_story_collection quests, which the story
                // passes above take along, do not.
                if ( q.IsStory() )
                    q.GetState().IncreaseCounter();
            }
        }

        public void IncreaseEnemyCounterOnRunningSideKillEnemyQuests( string enemyId, int count )
        {
            foreach ( Quest q in GetRunningQuests() )
            {
                // This only counts the enemy for each running side_kill_enemy quest; nothing
                // completes or saves here.
                if ( q.GetQuestType() == QuestType.side_kill_enemy )
                    q.GetState().IncreaseEnemyCounter( enemyId, count );
            }
        }

        public void IncreasePatientCounterOnRunningHelpPatientQuests( string patientId, int count )
        {
            foreach ( Quest q in GetRunningQuests() )
            {
                // As with enemies, each running help_patient quest only counts the patient here;
                // completion is checked elsewhere.
                if ( q.GetQuestType() == QuestType.help_patient )
                    q.GetState().IncreasePatientCounter( patientId, count );
            }
        }

        public void VerifyFindCollectionElementQuestsAfterDroppedElementsOnRoom( int locationId, string elementId )
        {
            // The room and element arguments are not used: every running
            // side_find_collection_element quest has its complete conditions checked again.
            CompleteQuests( QuestType.side_find_collection_element );
        }

        public void ResetStoryQuests()
        {
            foreach ( Quest q in this.quests )
            {
                // Resets story and charge_story_collection quests whatever their status; nothing
                // is saved here.
                if ( q.IsStory() || q.GetQuestType() == QuestType.charge_story_collection )
                    q.Reset();
            }
        }

        public SaveInfo GetSaveable()
        {
            // One SaveData per quest, in list order, whatever its status.
            List<Quest.SaveData> list = new List<Quest.SaveData>();
            foreach ( Quest q in this.quests )
            {
                list.Add( q.GetSaveInfo() );
            }
            return new SaveInfo() { quests = list };
        }

        public void Save()
        {
            SaveManager.Save( this );
        }

        public void Load()
        {
            SaveInfo data = SaveManager.Load( this );
            foreach ( Quest q in this.quests )
            {
                // Every state is reset before saved data is applied, so a quest with no saved
                // entry, or a missing save, stays in the reset state; if two saved entries share
                // an id, the later one is applied last.
                q.GetState().Reset();
                if ( data != null && data.quests != null )
                {
                    foreach ( Quest.SaveData si in data.quests )
                    {
                        if ( si.id == q.GetId() )
                            q.SetFromSaveInfo( si );
                    }
                }
            }
        }

        public string GetSaveKey()
        {
            return "QUEST_MANAGER";
        }
    }

    public class QuestReader
    {
        public List<Quest> Read( XmlNode parent )
        {
            List<Quest> result = new List<Quest>();
            foreach ( XmlNode node in parent.ChildNodes )
            {
                // Only child elements named quest become quests; any other child is skipped.
                if ( node.Name != "quest" )
                    continue;

                QuestData data = new QuestData( node.GetStringAttribute( "id" ),
                    ( QuestType ) System.Enum.Parse( typeof( QuestType ), node.GetStringAttribute( "type" ) ),
                    node.GetStringAttribute( "owner" ), node.GetStringAttribute( "objective" ), node.GetStringAttribute( "name" ),
                    node.GetStringAttribute( "start_topic" ), node.GetStringAttribute( "final_topic" ),
                    node.GetStringAttribute( "journal" ), node.GetStringAttribute( "hint" ) );

                List<Condition> startConditions = new List<Condition>();
                List<Condition> completeConditions = new List<Condition>();
                List<Reward> rewards = new List<Reward>();
                List<QuestAction> actions = new List<QuestAction>();
                List<QuestAction> startActions = new List<QuestAction>();

                // A section left out of the XML keeps its empty list, a repeated section replaces
                // the earlier one, and unknown child names are ignored.
                foreach ( XmlNode n in node.ChildNodes )
                {
                    switch ( n.Name )
                    {
                        case "start_conditions": startConditions = new ConditionsReader().Read( n ); break;
                        case "complete_conditions": completeConditions = new ConditionsReader().Read( n ); break;
                        case "rewards": rewards = new RewardsReader().Read( n ); break;
                        case "actions": actions = new QuestActionsReader().Read( n ); break;
                        case "start_actions": startActions = new QuestActionsReader().Read( n ); break;
                    }
                }

                result.Add( new Quest( data, QuestState.GetDefaultState(), startConditions, completeConditions, rewards, actions, startActions ) );
            }
            return result;
        }
    }
}
