/*
 * Quest model: QuestData holds the fixed definition, resolving owner, objective and journal entry
 * from resource managers when it is constructed; QuestState holds the mutable progress (status,
 * counter, accepted flag, stage and counters per enemy and per patient id). ConditionManager and
 * RewardsManager wrap the start or complete condition lists and the reward list. Quest ties one
 * definition to one state, converts that state to and from a flat SaveData object, and sends
 * messages when the accepted flag, stage or reset state changes. It also assembles the data shown
 * on the quest start panel, using fallbacks for a missing icon or missing rewards.
 */
using UnityEngine;
using Veltafen.DataResources;
using System.Collections.Generic;

namespace Veltafen.Quests
{
    /// <summary>
    /// Name, topics and hint are stored as localization keys and translated on every getter call,
    /// so a language change shows on the next read.
    /// </summary>
    public class QuestData : IQuestData
    {
        string id;
        QuestType questType;
        QuestOwner owner;
        Objective questObjective;
        string name;
        string startTopic;
        string finalTopic;
        IJournalEntry journalEntry;
        string hint;

        /// <summary>
        /// The journal entry returned by the lookup is dereferenced without a check, so if the
        /// lookup for jId yields null, construction throws a NullReferenceException.
        /// </summary>
        public QuestData( string id, QuestType qType, string ownerId, string objectiveId, string qName, string sTopic, string fTopic, string jId, string hint )
        {
            this.id = id;
            this.questType = qType;
            this.owner = new QuestOwner( ownerId );
            this.questObjective = new Objective( objectiveId );
            this.name = qName;
            this.startTopic = sTopic;
            this.finalTopic = fTopic;
            DataResources.JournalEntryData entry = DataResources.Res.GetQuestInfoResourceManager().GetJournalEntry( jId );
            // The entry is copied into a JournalEntry, which loads its texture only when the
            // texture is first requested.
            this.journalEntry = new JournalEntry( entry.GetId(), entry.GetText(), entry.GetTexturePath() );
            this.hint = hint;
        }

        public string GetHint()
        {
            return DataResources.Localization.GetText( hint );
        }

        public string GetId()
        {
            return this.id;
        }

        public QuestType GetQuestType()
        {
            return this.questType;
        }

        public INamedTexture GetOwner()
        {
            return this.owner;
        }

        public Objective GetObjective()
        {
            return this.questObjective;
        }

        public string GetName()
        {
            return DataResources.Localization.GetText( this.name );
        }

        public string GetStartTopic()
        {
            return DataResources.Localization.GetText( this.startTopic );
        }

        public string GetFinalTopic()
        {
            return DataResources.Localization.GetText( this.finalTopic );
        }

        public IJournalEntry GetJournalEntry()
        {
            return this.journalEntry;
        }
    }


    /// <summary>
    /// Stores the list it is given by reference, so later changes to that list are seen by every
    /// check.
    /// </summary>
    public class ConditionManager
    {
        private List<Condition> conditions;

        public ConditionManager( List<Condition> conditions )
        {
            this.conditions = conditions;
        }

        /// <summary>
        /// An empty list returns false, so a quest with no conditions is never considered
        /// satisfied. Otherwise the method stops at the first failing condition; for example,
        /// [valid, invalid, valid] returns false after checking the second one.
        /// </summary>
        public bool AllConditionsIsValid()
        {
            bool result = true;
            if ( conditions.Count == 0 )
                return false;

            foreach ( Condition c in this.conditions )
            {
                if ( !c.IsValid() )
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same rule as AllConditionsIsValid, except that custom_action conditions are tested
        /// against the given action name through IsValidForAction instead of IsValid. Every
        /// condition of that type must therefore be a CustomActionCondition for the cast to work.
        /// </summary>
        public bool AllConditionsIsValidWithActionName(string actionName)
        {
            bool result = true;
            if ( conditions.Count == 0 )
                return false;
            UnityEngine.Debug.Log("calling AllConditionsIsValidWithActionName( string actionName )" );
            foreach ( Condition c in this.conditions )
            {
                if(c.GetConditionType() == ConditionType.custom_action)
                {
                    UnityEngine.Debug.Log("here1");
                    if((c as CustomActionCondition).IsValidForAction(actionName) == false)
                    {
                        UnityEngine.Debug.Log("custom condition not valid for event" + actionName);
                        result = false;
                        break;
                    }
                    else UnityEngine.Debug.Log("custom condition valid for event" + actionName);
                }
                else
                {
                    UnityEngine.Debug.Log("here 2");
                    if ( c.IsValid() == false)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        public List<Condition> GetConditions()
        {
            return this.conditions;
        }

        /// <summary>
        /// Linear scan that returns at the first match.
        /// </summary>
        public bool HasConditionOfType( ConditionType ctype )
        {
            foreach ( Condition c in this.conditions )
            {
                if ( c.GetConditionType() == ctype )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first condition of the type, or null when there is none; callers must check
        /// for null.
        /// </summary>
        public Condition GetConditionOfType( ConditionType ctype )
        {
            foreach ( Condition c in this.conditions )
            {
                if ( c.GetConditionType() == ctype )
                {
                    return c;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Wraps the quest's reward list, which is stored by reference.
    /// </summary>
    public class RewardsManager
    {
        private List<Reward> rewards;

        public RewardsManager( List<Reward> rewards )
        {
            this.rewards = rewards;
        }

        public List<Reward> GetRewards()
        {
            return this.rewards;
        }

        /// <summary>
        /// First reward of the given type in list order, or null.
        /// </summary>
        public Reward GetReward( RewardType rType )
        {
            foreach ( Reward r in this.rewards )
            {
                if ( r.GetRewardType() == rType )
                {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Processes every reward in list order. The method has no guard, so a second call
        /// processes them all again.
        /// </summary>
        public void Process()
        {
            foreach ( Reward r in this.rewards )
            {
                r.Process();
            }
        }
    }



    /// <summary>
    /// Flat id and count pairs; SaveData stores the counter dictionaries as lists of these.
    /// </summary>
    public class EnemyCount
    {
        public string enemyId;
        public int count;
    }
    public class PatientCount
    {
        public string patientId;
        public int count;
    }

    /// <summary>
    /// Mutable progress of one quest. The defaults are not_started, counter 0, not accepted and
    /// stage 0, with empty counter dictionaries.
    /// </summary>
    public class QuestState
    {
        private QuestStatus status;
        private int counter;
        private bool accepted;
        private int stage;//for stories
        /// <summary>
        /// Accumulated counts keyed by enemy id; patientCounters below works the same way for
        /// patient ids.
        /// </summary>
        public Dictionary<string, int> enemyCounters = new Dictionary<string, int>();
        private Dictionary<string, int> patientCounters = new Dictionary<string, int>();

        public QuestState( QuestStatus s )
        {
            this.status = s;
            this.counter = 0;
            this.accepted = false;
            stage = 0;
        }

        /// <summary>
        /// Replaces the dictionaries with new ones rather than clearing them, so a dictionary
        /// obtained earlier through GetEnemyCounters keeps its old contents.
        /// </summary>
        public void Reset()
        {
            this.status = QuestStatus.not_started;
            this.counter = 0;
            this.accepted = false;
            this.enemyCounters = new Dictionary<string, int>();
            this.patientCounters = new Dictionary<string, int>();
            this.stage = 0;
        }

        /// <summary>
        /// Sends the accepted-state message only when the value actually changes: setting true when
        /// it is already true sends nothing.
        /// </summary>
        public void SetAccepted( bool st, Quest parent )
        {
            bool oldValue = this.accepted;
            this.accepted = st;
            if ( oldValue != st )
            {
                MessageSender.SendQuestAcceptedStateChanged( parent );
            }
        }

        /// <summary>
        /// Sets the flag without any message; SetFromSaveInfo uses it to restore state on load.
        /// </summary>
        public void InitAccepted( bool st )
        {
            this.accepted = st;
        }

        public bool IsAccepted()
        {
            return this.accepted;
        }

        public QuestStatus GetStatus()
        {
            return this.status;
        }

        public void SetStatus( QuestStatus s )
        {
            this.status = s;
        }

        public int GetCounter()
        {
            return counter;
        }

        public void IncreaseCounter()
        {
            this.counter++;
        }

        public void SetCounter( int c )
        {
            this.counter = c;
        }
        public void SetSelfStage( int s )
        {
            this.stage = s;
        }

        public int GetStage()
        {
            return this.stage;
        }

        public static QuestState GetDefaultState()
        {
            return new QuestState( QuestStatus.not_started );
        }

        /// <summary>
        /// Adds to an existing entry or creates one. For example, two calls with ("x", 2) leave x
        /// at 4.
        /// </summary>
        public void IncreaseEnemyCounter( string enemyId, int count )
        {
            if ( this.enemyCounters.ContainsKey( enemyId ) )
            {
                this.enemyCounters[enemyId] += count;
            }
            else
            {
                this.enemyCounters.Add( enemyId, count );
            }
        }

        public void IncreasePatientCounter( string patientId, int count )
        {
            if ( this.patientCounters.ContainsKey( patientId ) )
            {
                this.patientCounters[patientId] += count;
            }
            else
            {
                this.patientCounters.Add( patientId, count );
            }
        }

        /// <summary>
        /// An unknown id reads as 0 instead of throwing.
        /// </summary>
        public int GetEnemyCounter( string enemyId )
        {
            if ( this.enemyCounters.ContainsKey( enemyId ) )
            {
                return this.enemyCounters[enemyId];
            }
            return 0;
        }

        public int GetPatientCounter( string patientId )
        {
            if ( this.patientCounters.ContainsKey( patientId ) )
            {
                return this.patientCounters[patientId];
            }
            return 0;
        }


        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, int> GetEnemyCounters()
        {
            return this.enemyCounters;
        }
        /// <summary>
        /// Builds a new list with one EnemyCount per dictionary entry, in dictionary enumeration
        /// order.
        /// </summary>
        public List<EnemyCount> GetSaveableEnemiesCounters()
        {

            List<EnemyCount> result = new List<EnemyCount>();
            foreach ( KeyValuePair<string, int> kvp in this.enemyCounters )
            {
                result.Add( new EnemyCount()
                {
                    enemyId = kvp.Key,
                    count = kvp.Value
                } );
            }

            return result;
        }

        public List<PatientCount> GetSaveablePatientCounters()
        {

            List<PatientCount> result = new List<PatientCount>();
            foreach ( KeyValuePair<string, int> kvp in this.patientCounters )
            {
                result.Add( new PatientCount()
                {
                    patientId = kvp.Key,
                    count = kvp.Value
                } );
            }

            return result;
        }

        /// <summary>
        /// Stores the given dictionary itself; later changes by the caller affect this state.
        /// </summary>
        public void SetEnemyCounters( Dictionary<string, int> eCounters )
        {
            this.enemyCounters = eCounters;
        }
        public void SetPatientCounters( Dictionary<string, int> pCounters )
        {
            this.patientCounters = pCounters;
        }
        /// <summary>
        /// Sum of all patient counts; for example, {a:2, b:3} gives 5, and an empty dictionary
        /// gives 0.
        /// </summary>
        public int GetTotalPatientCounter()
        {
            int result = 0;

            foreach ( KeyValuePair<string, int> kvp in this.patientCounters )
            {
                result += kvp.Value;
            }

            return result;
        }

        /// <summary>
        /// Writes one debug log message with a key:value line for each patient entry.
        /// </summary>
        public void PrintPatientCounters()
        {
            string result = string.Empty;
            foreach ( KeyValuePair<string, int> kvp in this.patientCounters )
            {
                result += kvp.Key + ":" + kvp.Value + System.Environment.NewLine;
            }
            Debug.Log( result );
        }
    }

    /// <summary>
    /// Pairs a QuestData definition with its QuestState and with managers for start conditions,
    /// complete conditions, rewards, actions and start actions.
    /// </summary>
    public class Quest : IQuestStartPanelData
    {
        /// <summary>
        /// Only the id and the progress are saved; the definition is rebuilt from resources and
        /// matched by id.
        /// </summary>
        public class SaveData
        {
            public string id;
            public QuestStatus status;
            public int counter;
            public List<EnemyCount> enemyCounters;
            public List<PatientCount> patientCounters;
            public bool accepted;
            public int stage;
        }

        QuestData questData;
        QuestState questState;

        ConditionManager startConditionsManager;
        ConditionManager completeConditionsManager;

        RewardsManager rewardsManager;

        QuestActionsManager actionsManager;

        QuestActionsManager startActionsManager;

        public Quest( QuestData data, QuestState state, List<Condition> startConditions, List<Condition> completeConditions, List<Reward> rewards, List<QuestAction> actions, List<QuestAction> startActions )
        {
            // A null definition is only logged; construction continues, and any later call that
            // reads questData, such as GetId, then throws.
            if ( data == null )
                Debug.LogError( "data is null" );
            this.questData = data;

            this.questState = state;

            // Each list is wrapped in its own manager and kept by reference.
            this.startConditionsManager = new ConditionManager( startConditions );
            this.completeConditionsManager = new ConditionManager( completeConditions );

            this.rewardsManager = new RewardsManager( rewards );

            this.actionsManager = new QuestActionsManager( actions );
            this.startActionsManager = new QuestActionsManager( startActions );
        }

        /// <summary>
        /// Snapshot of the current state; the counter lists are newly built on each call.
        /// </summary>
        public Quest.SaveData GetSaveInfo()
        {
            return new Quest.SaveData()
            {
                id = this.GetData().GetId(),
                status = this.GetState().GetStatus(),
                counter = this.GetState().GetCounter(),
                enemyCounters = this.GetState().GetSaveableEnemiesCounters(),
                patientCounters = this.GetState().GetSaveablePatientCounters(),
                accepted = this.GetState().IsAccepted(),
                stage = this.GetState().GetStage()
            };
        }

        /// <summary>
        /// A null save leaves the current state untouched. The accepted flag is restored through
        /// InitAccepted, so loading sends no accepted message. Missing counter lists become empty
        /// dictionaries, and a duplicate id keeps its first entry: [{a,2},{a,5}] restores a as 2.
        /// </summary>
        public void SetFromSaveInfo( Quest.SaveData si )
        {
            if ( si != null )
            {
                this.GetState().SetStatus( si.status );
                this.GetState().SetCounter( si.counter );
                this.GetState().InitAccepted( si.accepted );
                this.GetState().SetSelfStage( si.stage );
                if ( si.enemyCounters != null )
                {
                    Dictionary<string, int> dict = new Dictionary<string, int>();
                    foreach ( EnemyCount ec in si.enemyCounters )
                    {
                        if ( !dict.ContainsKey( ec.enemyId ) )
                        {
                            dict.Add( ec.enemyId, ec.count );
                        }
                    }
                    this.GetState().SetEnemyCounters( dict );
                }
                else
                {
                    this.GetState().SetEnemyCounters( new Dictionary<string, int>() );
                }

                if ( si.patientCounters != null )
                {
                    Dictionary<string, int> dict = new Dictionary<string, int>();
                    foreach ( PatientCount ec in si.patientCounters )
                    {
                        if ( !dict.ContainsKey( ec.patientId ) )
                        {
                            dict.Add( ec.patientId, ec.count );
                        }
                    }
                    this.GetState().SetPatientCounters( dict );
                }
                else
                {
                    this.GetState().SetPatientCounters( new Dictionary<string, int>() );
                }
            }
        }

        /// <summary>
        /// Only changes the status; it sends no message and processes no rewards.
        /// </summary>
        public void MarkCompleted()
        {
            this.GetState().SetStatus( QuestStatus.completed );
        }

        public bool IsRunning()
        {
            return this.GetState().GetStatus() == QuestStatus.running;
        }

        public int GetStage()
        {
            return this.GetState().GetStage();
        }

        /// <summary>
        /// Sends the stage-changed message on every call, even when the stage is already at that
        /// value.
        /// </summary>
        public void SetStage( int s )
        {
            this.GetState().SetSelfStage( s );
            Debug.Log( string.Format( "{0} setted to {1}", this.GetId(), this.GetStage() ) );
            MessageSender.SendQuestStageChangedMessage( this );
        }

        public string GetId()
        {
            return this.questData.GetId();
        }

        /// <summary>
        /// Clears all progress in the state and then sends the reset message for this quest.
        /// </summary>
        public void Reset()
        {
            this.GetState().Reset();
            this.GetState().SetAccepted( false, this );
            MessageSender.SendQuestResettedMessage( this );
        }

        public void SetAccepted( bool accepted )
        {
            this.GetState().SetAccepted( accepted, this );
        }

        public QuestData GetData()
        {
            return this.questData;
        }

        public QuestType GetQuestType()
        {
            return this.questData.GetQuestType();
        }

        public QuestState GetState()
        {
            return this.questState;
        }

        public void SetStatus( QuestStatus st )
        {
            this.questState.SetStatus( st );
        }

        public ConditionManager GetStartManager()
        {
            return this.startConditionsManager;
        }

        public ConditionManager GetCompleteManager()
        {
            return this.completeConditionsManager;
        }

        public RewardsManager GetRewardsManager()
        {
            return this.rewardsManager;
        }

        public QuestActionsManager GetActionsManager()
        {
            return this.actionsManager;
        }

        public QuestActionsManager GetStartActionsManager()
        {
            return this.startActionsManager;
        }

        /// <summary>
        /// Checks the story type, which is distinct from the manual type that QuestDialogController
        /// reacts to.
        /// </summary>
        public bool IsStory()
        {
            return this.questData.GetQuestType() == QuestType.story;
        }

        /// <summary>
        /// Uses the count of the first search_counter_ge completion condition, which must be a
        /// SearchCounterGECondition.
        /// </summary>
        public int GetMaxCounter()
        {
            foreach ( Condition c in this.completeConditionsManager.GetConditions() )
            {
                if ( c.GetConditionType() == ConditionType.search_counter_ge )
                {
                    return ( c as SearchCounterGECondition ).GetCount();
                }
                
            }

            return 0;//no search counter ge condition for this quest;
        }

        /// <summary>
        /// Collects the data for the quest start panel. A missing journal entry or texture is
        /// logged and replaced with a transparent icon, and a missing silver or exp reward is
        /// logged and shown as 0.
        /// </summary>
        public StartQuestPanel.Data GetStartQuestPanelData()
        {
            IJournalEntry je = this.questData.GetJournalEntry();
            Texture2D targetIcon = TexturesHolder.GetTransparentTexture();
            if ( je == null )
            {
                UnityEngine.Debug.LogError( "Journal entry for quest: " + this.questData.GetId() + " not founded" );
            }
            else if ( je.GetTexture() == null )
            {
                UnityEngine.Debug.LogError( "Texture for journal entry " + je.GetId() + " is null " );
            }
            else
            {
                targetIcon = je.GetTexture();
            }

            int silverRwdCount = 0;
            int expRwdCount = 0;
            // The silver and exp amounts are looked up separately; either one can be absent
            // without affecting the other.
            SilverReward silverRwd = this.GetRewardsManager().GetRewards().GetRewardOfType<SilverReward>( RewardType.silver );
            if ( silverRwd == null )
            {
                UnityEngine.Debug.LogError( "Silver reward for quest: " + this.questData.GetId() + " not exists" );
            }
            else
            {
                silverRwdCount = silverRwd.GetCount();
            }

            ExpReward expRwd = this.GetRewardsManager().GetRewards().GetRewardOfType<ExpReward>( RewardType.exp );
            if ( expRwd == null )
            {
                UnityEngine.Debug.LogError( "Exp reward for quest: " + this.questData.GetId() + " not exist" );
            }
            else
            {
                expRwdCount = expRwd.GetCount();
            }

            // Manual quests show the journal entry text exactly as stored, while every other type
            // shows the localized start topic.
            string txt = string.Empty;
            if ( this.questData.GetQuestType() == QuestType.manual )
            {
                txt = je.GetText();
            }
            else
            {
                txt = this.questData.GetStartTopic();
            }

            StartQuestPanel.Data data = new StartQuestPanel.Data()
            {
                QuestId = this.questData.GetId(),
                QuestName = this.questData.GetName(),
                QuestText = txt,
                TargetIcon = targetIcon,
                SilverRewardCount = silverRwdCount,
                ExpRewardCount = expRwdCount,
                QuestHint = this.questData.GetHint(),
                Quest = this
            };

            return data;
        }
    }
}
