/*
 * LoadResources must run before any getter, because each field stays null until it is filled. Each
 * call parses the files anew and replaces every manager. LoadText turns an asset path into a
 * string and LoadXml turns it into a root element. Each manager or reader takes that element and
 * builds its own objects from it.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Veltafen.Achievments;
using Veltafen.Quests;

namespace Veltafen.DataResources
{
	// the game's data: every manager is filled once from the XML files in Resources/Data
	public static class Res
	{
		private static StoreResourceManager storeManager;
		private static StoryCollectionResourceManager storyCollectionManager;
		private static QuestInfoResourceManager questInfoManager;
		private static SearchDataManager searchDataManager;
		private static ManualResourceDataManager manualManager;
		private static List<AchievmentData> achievments;
		private static string developers;
		private static QuestManager questManager;

		private static LocationManager locationManager;
		private static GamePlayResourceManager gamePlayManager;
		private static NpcDataManager npcManager;
		private static CollectionDataManager collectionManager;
		private static AvaManager avaManager;
		private static MSJournalResourceManager msJournalManager;
		private static EffectsDataManager effectsManager;
		private static DailyBonusManager dailyBonusManager;
		private static BlockResourceManager blockManager;
		private static BankProductDataManager bankProductManager;

		public static void LoadResources()
		{
			// The store file is parsed once, and its root is handed to every store reader below.
			XmlNode store = LoadXml("Data/store_items");
			// The different-items manager starts from the weapon entries, and the item and citem
			// entries are added to it in that order.
			DifferentResourceManager diffs = new DifferentResourceManager(new XmlDifferentReader("weapon").Read(store));
			diffs.AddList(new XmlDifferentReader("item").Read(store));
			diffs.AddList(new XmlDifferentReader("citem").Read(store));
			storeManager = new StoreResourceManager(
				new ToolResourceManager(new XmlToolReader().Read(store)),
				new BonusResourceManager(new XmlBonusReader().Read(store)),
				new FoodResourceManager(new XmlFoodReader().Read(store)),
				diffs,
				new IngredientResourceManager(new XmlIngredientReader().Read(store)));

			storyCollectionManager = new StoryCollectionResourceManager(new XmlStoryCollectionsReader().Read(LoadXml("Data/story_collections")));

			// One parse of the quest info file feeds the owner, journal entry and objective
			// readers.
			XmlNode questInfo = LoadXml("Data/quest_info");
			questInfoManager = new QuestInfoResourceManager(new OwnerDataReader().Read(questInfo),
				new JournalEntryDataReader().Read(questInfo), new ObjectiveDataReader().Read(questInfo));

			searchDataManager = new SearchDataManager(SearchableInitData.Read(LoadXml("Data/search_objects")));
			// The manual manager loads itself rather than taking an element from here.
			manualManager = ManualResourceDataManager.LoadManager();
			// Achievements are kept as a plain list rather than in a manager.
			achievments = new AchievmentDataReader().Read(LoadXml("Data/achievments"));
			// The developers file is kept as raw text and is not parsed as XML.
			developers = LoadText("Data/developers");

			locationManager = LocationManager.Read(LoadXml("Data/locations"));
			gamePlayManager = GamePlayResourceManager.Read(LoadXml("Data/gameplay"));
			npcManager = NpcDataManager.Read(LoadXml("Data/npc"));
			collectionManager = CollectionDataManager.Read(LoadXml("Data/collections"));
			avaManager = AvaManager.Read(LoadXml("Data/avatars"));
			msJournalManager = MSJournalResourceManager.Read(LoadXml("Data/ms_journal"));
			effectsManager = EffectsDataManager.Read(LoadXml("Data/effects"));
			dailyBonusManager = DailyBonusManager.Read(LoadXml("Data/daily_bonus"));
			blockManager = BlockResourceManager.Read(LoadXml("Data/blocks"));
			bankProductManager = BankProductDataManager.Read(LoadXml("Data/bank_products"));

			// The quest manager is built last, after every data manager is assigned.
			questManager = new QuestManager();
		}

		private static string LoadText(string path)
		{
			// Resources.Load returns null for a path with no asset, and the .text access then
			// throws a NullReferenceException. Every listed file must therefore exist.
			return ((TextAsset)Resources.Load(path, typeof(TextAsset))).text;
		}

		// the root element of a data file
		private static XmlNode LoadXml(string path)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by a data file are not
			// fetched during parsing.
			doc.XmlResolver = null;
			doc.LoadXml(LoadText(path));
			return doc.DocumentElement;
		}

		/// <summary>
		/// Each getter returns the field as last set by LoadResources, or null before the first
		/// call.
		/// </summary>
		public static StoreResourceManager GetStoreResourceManager() { return storeManager; }
		public static StoryCollectionResourceManager GetStoryCollectionManager() { return storyCollectionManager; }
		public static QuestInfoResourceManager GetQuestInfoResourceManager() { return questInfoManager; }
		public static SearchDataManager GetSearchDataManager() { return searchDataManager; }
		public static ManualResourceDataManager GetManualResourceDataManager() { return manualManager; }
		public static List<AchievmentData> GetAchievments() { return achievments; }
		public static string GetDevelopersString() { return developers; }
		public static QuestManager GetQuestManager() { return questManager; }

		public static LocationManager GetLocationManager() { return locationManager; }
		public static GamePlayResourceManager GetGamePlayResourceManager() { return gamePlayManager; }
		public static NpcDataManager GetNpcResourceManager() { return npcManager; }
		public static CollectionDataManager GetCollectionDataManager() { return collectionManager; }
		public static AvaManager GetAvaManager() { return avaManager; }
		public static MSJournalResourceManager GetMSJournalResourceManager() { return msJournalManager; }
		public static EffectsDataManager GetEffectsDataManager() { return effectsManager; }
		public static DailyBonusManager GetDailyBonusManager() { return dailyBonusManager; }
		public static BlockResourceManager GetBlockResourceManager() { return blockManager; }
		public static BankProductDataManager GetBankProductDataManager() { return bankProductManager; }
	}
}
