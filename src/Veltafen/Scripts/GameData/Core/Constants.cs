/*
 * Groups game data enums, most of them in the nested Veltafen.DataResources namespace: effect ids,
 * collection info kinds, location ranks and types, store and offer categories, and money packs and
 * kinds. RewardType sits in Veltafen itself. Unless a member is given a value, members are
 * numbered from 0 in declaration order, so inserting or reordering members changes the numbers of
 * all that follow.
 */
using Veltafen.Data;
using Veltafen.Data.Serialization;
using UnityEngine;

namespace Veltafen
{
    namespace DataResources
    {
        public enum BonusEffect
        {
            BON001_effect,
            BON002_effect,
            BON003_effect,
            BON004_effect,
            BON005_effect,
            BON006_effect,
            BON007_effect,
            BON008_effect,
            BON009_effect,
            BON010_effect
        }

        public enum CollectionInfoType
        {
            Collection,
            CollectionElement,
            ChargeElement,
            ChargeStoryCollectionElement,
            ingredient,
            CHARACTER
        }

        /// <summary>
        /// Ranks start at 1, so default(LocationRank), which is 0, matches no named rank.
        /// </summary>
        public enum LocationRank
        {
            Beginner = 1,
            Advanced = 2,
            Detective = 3,
            Explorer = 4,
            Hunter = 5
        }

        public enum EnemyEffect
        {
            enemy_effect_1,
            enemy_effect_2,
            enemy_effect_3,
            enemy_effect_4
        }

        public enum FoodEffect
        {
            F0001_effect,
            F0002_effect,
            F0003_effect,
            F0004_effect,
            F0005_effect,
            F0006_effect
        }

        public enum OfferElementType
        {
            tool,
            food,
            bonus
        }

        public enum ToolEffect
        {
            T001_effect,
            T002_effect,
            T003_effect,
            T004_effect
        }

        public enum WeaponEffect
        {
            W001_effect,
            W002_effect,
            W003_effect,
            W004_effect
        }

        /// <summary>
        /// menu and MAP are aliases of Menu, and all three equal 4 (root is 0 through loader at 3).
        /// Numbering resumes after the aliases, so mainRoom is 5. Parsing any of the three names
        /// yields 4, while ToString on 4 gives back only one of them.
        /// </summary>
        public enum LocationType
        {
            root,
            hallway,
            search,
            loader,
            Menu,
            menu = Menu,
            MAP = Menu,
            mainRoom,
            plaza,
            shop,
            apartment,
            dungeon,
            location,
            town_window,
            undefined
        }

        public enum MoneyPackType
        {
            tiny,
            small,
            medium,
            large,
            verylarge,
            giant,
            standart
        }

        /// <summary>
        /// gold is 0 and so is the default MoneyType.
        /// </summary>
        public enum MoneyType
        {
            gold,
            silver
        }

        public enum StoreDataType
        {
            tool,
            bonus,
            food,
            weapon,
            different,
            charge_element,
            charge_story_collection_element,
            ingredient
        }
    }

    public enum RewardType
    {
        exp,
        silver,
        gold,
        collection_element,
        weapon,
        bonus,
        food,
        charge,
        tool
    }
}
