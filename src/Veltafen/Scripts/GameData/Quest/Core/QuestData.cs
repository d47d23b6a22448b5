/*
 * Declares quest types, objective types and quest statuses, plus read-only contracts for quest
 * data, journal entries and named textures. IQuestData ties these together by returning its type,
 * its owner as an INamedTexture, its objective, name, start and final topics, and its journal
 * entry.
 */
using System;
using Veltafen.DataResources;
using Veltafen.Data.Serialization.Json;
using Veltafen.Data;
using Veltafen.DataResources.JsonParsers;
using UnityEngine;

using LitJson;

namespace Veltafen
{
    namespace Quests
    {
        /// <summary>
        /// The 11 members are numbered 0 to 10 in declaration order, so any values saved as numbers
        /// would change if members were reordered.
        /// </summary>
        public enum QuestType
        {
            story,
            charge_story_collection,
            side_kill_enemy,
            side_explore_room,
            side_find_collection_element,
            help_patient,
            find_object,
            tutorial,
            charge_collection,
            manual,
            level
        }

        public enum ObjectiveType
        {
            story_collection_element,
            collection_element,
            quest_element,
            explore_room,
            tutorial,
            collection,
            manual,
            charge_story_collection
        }

        /// <summary>
        /// not_complete is an alias of not_started and both are 0, so they compare equal and 0 is
        /// also the default status. running is 1 and completed is 2.
        /// </summary>
        public enum QuestStatus
        {
            not_started,
            running,
            completed,
            not_complete = not_started
        }

        public interface IQuestData
        {
            String GetId();
            
            QuestType GetQuestType();
            
            INamedTexture GetOwner();

            Objective GetObjective();

            String GetName();

            String GetStartTopic();
            
            String GetFinalTopic();

            IJournalEntry GetJournalEntry();
        }

        public interface IJournalEntry
        {
            String GetId();
            String GetText();
            Texture2D GetTexture();
        }
        
        public interface INamedTexture
        {
            String GetId();
            String GetName();
            Texture2D GetTexture();
        }
    }
}
