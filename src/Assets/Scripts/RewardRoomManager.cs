/*
 * Builds and grants the rewards for a finished room search. ProcessPostRoom does its work once per
 * search, guarded by the game state's search reward flag. It updates records and room progress,
 * rolls random drops for collection elements, charge items, weapons and ingredients, and hands
 * them to ExitRoomPanel together with the score and records. GetRoomRewards takes that same
 * InitData and grants the rolled items, experience and silver only if the search succeeded, then
 * always saves. Experience and silver are reduced by enemies that affect the location, unless
 * GamePlay supplies room reward data.
 */
using System;
using System.Collections.Generic;

using Veltafen.DataResources;
using Veltafen.Quests;

using UnityEngine;

namespace Veltafen
{
	public class RewardRoomManager
	{
		#region public methods

		public RewardRoomManager()
		{
		}

		public void ProcessPostRoom()
		{
			if ( Game.GetGameState().GetSearchRewardFlag() ) {
				// The flag is cleared before any work, so repeated calls do nothing until it is
				// set again.
				Game.GetGameState().ResetSearchRewardFlag();

				// The score depends on search time and on the player's rank in the searched
				// location. UpdateStats computes the same value again for records.
				int score = Res.GetGamePlayResourceManager().GetRoomRecordPoints( Game.GetGameState().GetSearchTime(), Game.GetPlayerLocationsManager().GetLocationRank( Game.GetGameState().GetSearchLocation() ) );
				// This runs before the drops are rolled, so records and progress are already
				// updated when the panel opens.
				UpdateStats();
				
				// All random rolls happen while this data is built. The lists stored here are
				// exactly what GetRoomRewards later grants, so nothing is rolled twice.
				ExitRoomPanel.InitData data = new ExitRoomPanel.InitData()
				{
					Elements = GenerateElements( Game.GetGameState().GetGeneratedCollectionElements(), Game.GetGameState().GetSearchLocation() ),
					ChargeElements = GenerateChargeElements(),
					WeaponsElements = GenerateWeaponsElements(),
					Location = Res.GetLocationManager().GetLocation( Game.GetGameState().GetSearchLocation() ),
					Records =  NetworkSystem.Instance.GetRecordsManager().GetRecords( Game.GetGameState().GetSearchLocation() ),
					SearchTime = Game.GetGameState().GetSearchTime(),
					Status = Game.GetGameState().GetLastSearchResultStatus(),
					Manager = this,
					NumberTotal = Game.GetGameState().GetTotalSearchObjects(),
					NumberFounded = Game.GetGameState().GetFoundedSearchObjects(),
					CurrentScore = score,
					Ingredients = GenerateIngredients( Game.GetGameState().GetSearchLocation() )
				};
				ExitRoomPanel.Create( data );
			}
		}

		public void GetRoomRewards( ExitRoomPanel.InitData data )
		{
			// On any other status nothing is granted, but the game is still saved below.
			if ( data.Status == SearchResultStatus.success ) {
				foreach ( var element in data.Elements ) {
					// Each list entry adds one copy, so an element that is both rolled and forced
					// by a quest is added twice. The quest check runs once per entry.
					Game.GetPlayerCollectionManager().AddCollectionElement( element.GetId(), 1 );
					Game.GetQuestManager().VerifyFindCollectionElementQuestsAfterDroppedElementsOnRoom( data.Location.GetId(), element.GetId() );
				}

				// Charge items and weapons both go to the other-items inventory, one per entry.
				// Quest drops added twice to the list therefore give two.
				foreach ( var element in data.ChargeElements ) {
					Game.GetInventoryManager().GetOtherManager().AddItem( element.GetId(), 1 );
				}

				foreach ( var element in data.WeaponsElements ) {
					Game.GetInventoryManager().GetOtherManager().AddItem( element.GetId(), 1 );
				}

				// начисление опыта и серебра
				int locationId = data.Location.GetId();
				LocationRank locationRank = Game.GetPlayerLocationsManager().GetLocationRank( locationId );

				// With room reward data present, its affected amounts plus the bonus additions are
				// granted as they are, passing false. Otherwise the location's rank-based amounts
				// are reduced by enemies and granted, passing true.
				if ( GamePlay.GetRoomRewardData() != null ) {
					Game.GetPlayerStats().AddExp( GamePlay.GetRoomRewardData().AffectedExp + GamePlay.GetRoomRewardData().BonusExpAddition, false );
					Game.GetPlayerStats().AddSilver( GamePlay.GetRoomRewardData().AffectedSilver + GamePlay.GetRoomRewardData().BonusSilverAddition, false );
				}
				else {
					int baseExp = data.Location.GetReward().GetExp( locationRank );
					int reducedExp = GetExpModifiedByEnemy( baseExp, locationId );
					Game.GetPlayerStats().AddExp( reducedExp, true );

					int baseSilver = data.Location.GetReward().GetSilver( locationRank );
					int reducedSilver = GetSilverModifiedByEnemy( baseSilver, locationId );
					Game.GetPlayerStats().AddSilver( reducedSilver, true );
				}

				foreach ( var element in data.Ingredients ) {
					Game.GetInventoryManager().GetIngredientManager().AddItem( element.GetId(), 1 );
				}

			}
			Game.Save();
		}

		/// <summary>
		/// Cuts experience by the enemy's tag percent times the number of such enemies on the
		/// location. For example, tag 10 with 2 enemies gives 0.2, so 150 becomes 150 - 30 = 120,
		/// with the cut truncated to an int. Without such an enemy the base comes back unchanged.
		/// </summary>
		public int GetExpModifiedByEnemy( int baseExp, int locationId )
		{
			if ( Singleton<EnemyManager>.GetSingleton( false ).ExistEnemyWhichAffectOnLocation( "E0002", locationId ) ) {
				Debug.Log( string.Format( "Exist enemy {0} which affect on location: {1}", "E0002", locationId ) );
				var enemy = Res.GetNpcResourceManager().GetEnemy( "E0002" );
				int tag = enemy.GetTag() * Singleton<EnemyManager>.GetSingleton( false ).GetEnemyWhichAffectOnLocationCount( "E0002", locationId );
				float koeff = (float)tag / 100.0f;
				int reduced = (int)( baseExp * koeff );
				baseExp -= reduced;
			}
			return baseExp;
		}

		/// <summary>
		/// Uses the same reduction as GetExpModifiedByEnemy, keyed to enemy E0003. It also logs
		/// when no such enemy affects the location.
		/// </summary>
		public int GetSilverModifiedByEnemy( int baseSilver, int locationId )
		{
			if ( Singleton<EnemyManager>.GetSingleton( false ).ExistEnemyWhichAffectOnLocation( "E0003", locationId ) ) {
				Debug.Log( string.Format( "Exist enemy {0} which affect on location: {1}", "E0003", locationId ) );
				var enemy = Res.GetNpcResourceManager().GetEnemy( "E0003" );
				int tag = enemy.GetTag() * Singleton<EnemyManager>.GetSingleton( false ).GetEnemyWhichAffectOnLocationCount( "E0003", locationId );
				float koeff = (float)tag / 100.0f;
				int reduced = (int)( baseSilver * koeff );
				baseSilver -= reduced;
			}
			else {
				Debug.Log( string.Format( "Not exist enemy {0} which affect on location: {1}", "E0003", locationId ) );
			}
			return baseSilver;
		}

		#endregion

		#region private methods

		private void UpdateStats()
		{
			// Only a successful search changes tops, records or room progress.
			if ( Game.GetGameState().GetLastSearchResultStatus() == SearchResultStatus.success ) {
				// текущий рекорд в комнате до поиска
				int current_record = 0;
				// вычисление очков после поиска
				int score = Res.GetGamePlayResourceManager().GetRoomRecordPoints( Game.GetGameState().GetSearchTime(), Game.GetPlayerLocationsManager().GetLocationRank( Game.GetGameState().GetSearchLocation() ) );

				// получаем текущий рекорд для комнаты
				current_record = Game.GetPlayerLocationsManager().GetRecord( Game.GetGameState().GetSearchLocation() );

				// записываем рекорд в окружение
				NetworkSystem.Instance.GetTopManager().GetPlayerTopManager().SetTop( Game.StorageManager.GetUserManager().GetPlayerId(), Game.GetGameState().GetSearchLocation(), score );
				// The player's own top is written for every successful search, even one below the
				// record. The stored record and the shared tops change only on a strictly higher
				// score.
				if ( score > current_record ) {
					Game.GetPlayerLocationsManager().SetRecord( Game.GetGameState().GetSearchLocation(), score );
					// Shared records need an initialized player. With network features on they go
					// through WriteRecord; otherwise they go into the all-users top.
					if ( Game.StorageManager.PlayerInitialized() ) {
						long playerId = Game.StorageManager.GetUserManager().GetPlayerId();
						int locationId = Game.GetGameState().GetSearchLocation();
						if ( GameSettings.EnableNetworkFeature ) {
							NetworkSystem.Instance.WriteRecord( Game.GetPlayerStats().GetName(), locationId, score );
						}
						else {
							NetworkSystem.Instance.GetTopManager().GetAllUsersTopManager().SetTop( playerId, locationId, score );
						}
					}
				}

				// начисляем прогресс для комнаты
				Game.GetPlayerLocationsManager().AddProgress( Game.GetGameState().GetSearchLocation(), Res.GetLocationManager().GetLocation( Game.GetGameState().GetSearchLocation() ).GetProgress().GetProgress( Game.GetPlayerLocationsManager().GetLocationRank( Game.GetGameState().GetSearchLocation() ) ) / 100.0f );
			}
		}

		/// <summary>
		/// Every ingredient whose drop rooms include the location is rolled on its own against a
		/// percent chance, so any number of them can drop.
		/// </summary>
		private List<IngredientData> GenerateIngredients( int locationId )
		{
			var availableList = new List<IngredientData>();
			foreach ( var item in Res.GetStoreResourceManager().GetIngredientManager().GetIngredients() ) {
				if ( item.GetDropRooms().Contains( locationId ) ) {
					availableList.Add( item );
				}
			}
			Debug.Log( "available list contains: " + availableList.Count );
			var generatedList = new List<IngredientData>();

			foreach ( var data in availableList ) {
				float origin_chance = data.GetDropProb();
				float drop_chance = origin_chance;
				// влияние бонуса Эликсир Удачи
				if ( Game.GetActiveBonusManager().HasActiveBonus( "BON005" ) ) {
					// This bonus adds 30% of the base chance, truncated to an int. For example, a
					// base of 7 adds 2.1, which becomes 2, for 9.
					double bonus = (double)( ( origin_chance * 30 ) / 100.0f );
					drop_chance += (int)bonus;
				}
				// влияение бонуса Хорс
				if ( Game.GetActiveBonusManager().HasActiveBonus( "BON010" ) ) {
					// This bonus adds the whole base chance, also truncated. A base of 7 becomes
					// 14, or 16 together with the bonus above.
					double bonus = (double)( ( origin_chance * 100 ) / 100.0f );
					drop_chance += (int)bonus;
				}

				// The roll lies in 0..100 and must be strictly below the percent chance.
				float r = UnityEngine.Random.value * 100.0f;

				if ( r < drop_chance ) {
					generatedList.Add( data );
				}
			}
			return generatedList;
		}

		private List<CollectionElementData> GenerateElements( List<CollectionElementData> availableElements, int locationId )
		{
			var generatedList = new List<CollectionElementData>();

			// At these two manual steps a single fixed element replaces every random drop and the
			// quest extras.
			if ( Game.GetManualManager().GetCurrentStep() == "ms_206" ) {
				var element = Res.GetCollectionDataManager().GetCollectionElementData( "CE0002" ); // колбочка пустая
				generatedList.Add( element );
			}
			else if ( Game.GetManualManager().GetCurrentStep() == "ms_107" ) {
				var element = Res.GetCollectionDataManager().GetCollectionElementData( "CE0003" );
				generatedList.Add( element );
			}
			else {
				foreach ( var data in availableElements ) {
					var _pr = data.GetLocationInfo( locationId );
				
					float origin_chance = _pr.GetProb();
					float drop_chance = origin_chance;
					// влияние бонуса Окуляр
					if ( Game.GetActiveBonusManager().HasActiveBonus( "BON003" ) ) {
						// This bonus adds 35% of the base chance, truncated. For example, a base
						// of 20 adds 7, for 27.
						double bonus = (double)( origin_chance * 35 ) / 100.0f;
						drop_chance += (int)bonus;
					}
					// влияние бонуса фиала
					if ( Game.GetActiveBonusManager().HasActiveBonus( "BON008" ) ) {
						double bonus = (double)( origin_chance * 100 ) / 100.0f;
						drop_chance += (int)bonus;
					}
					// The percent is turned into a fraction to match Random.value, so 27 becomes
					// 0.27, compared with less-or-equal.
					drop_chance /= 100.0f;
					float r = UnityEngine.Random.value;
				
					// Only rolled hits raise the found-collection-items counter; the quest
					// elements added below do not.
					if ( r <= drop_chance ) {
						generatedList.Add( data );
						Game.GetGameCountersManager().IncreaseCounter( "AC_FOUNDED_N_COLLECTION_ITEMS", 1 );
					}
				}
				// специальная роль для MQ0003
				Quest mq0003 = Game.GetQuestManager().GetQuest( "MQ0003" );
				// The quest element is added on top of the rolls, so it can appear twice if it was
				// also rolled.
				if ( mq0003.IsRunning() && mq0003.GetState().IsAccepted() && Game.GetGameState().GetSearchLocation() == 9 ) {
					var element = Res.GetCollectionDataManager().GetCollectionElementData( "CE0004" );
					generatedList.Add( element );
				}

				// специальная роль для MQ0005
				Quest mq0005 = Game.GetQuestManager().GetQuest( "MQ0005" );
				if ( mq0005.IsRunning() && mq0005.GetState().IsAccepted() && Game.GetGameState().GetSearchLocation() == 14 ) {
					var element = Res.GetCollectionDataManager().GetCollectionElementData( "CE0001" );
					generatedList.Add( element );
				}
			}
			return generatedList;
		}

		private List<ChargeElementData> GenerateChargeElements()
		{
			var generatedList = new List<ChargeElementData>();
			foreach ( var data in Res.GetStoreResourceManager().GetDiffManager().GetChargeableObjects() ) {
				// Each chargeable object is cast to ChargeElementData and rolled against its
				// percent probability; every hit raises the charge-items counter.
				var item = (ChargeElementData)data;
				if ( UnityEngine.Random.value <= item.GetProb() / 100.0f ) {
					generatedList.Add( item );
					Game.GetGameCountersManager().IncreaseCounter( "AC_FOUNDED_N_CHARGE_ITEMS", 1 );
				}
			}
			
			Quest mq0003 = Game.GetQuestManager().GetQuest( "MQ0003" );
			// Quest drops are added after the rolls, twice each, and are not counted in the
			// charge-items counter.
			if ( mq0003.IsRunning() && Game.GetGameState().GetSearchLocation() == 9 ) {
				if ( mq0003.GetState().IsAccepted() ) {
					var element = (ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData( "CH0001" ); // пропитка мышьяком
					generatedList.Add( element ); // обязательно выпадет как минимум 2 шт.
					generatedList.Add( element );
				} 
			}

			Quest mq0005 = Game.GetQuestManager().GetQuest( "MQ0005" );
			if ( mq0005.IsRunning() && Game.GetGameState().GetSearchLocation() == 14 ) {
				if ( mq0005.GetState().IsAccepted() ) {
					var element = (ChargeElementData)Res.GetStoreResourceManager().GetDiffManager().GetData( "CH0002" );
					generatedList.Add( element ); // обязательно выпадет как минимум 2 шт.
					generatedList.Add( element );
				} 
			}
			return generatedList;
		}

		private List<WeaponData> GenerateWeaponsElements()
		{
			var generatedList = new List<WeaponData>();
			// At manual step ms_206 the only weapon is W001, and nothing is rolled or counted.
			if ( Game.GetManualManager().GetCurrentStep() == "ms_206" ) {
				var element = (WeaponData)Res.GetStoreResourceManager().GetDiffManager().GetData( "W001" );
				generatedList.Add( element );
			}
			else {
				foreach ( var data in Res.GetStoreResourceManager().GetDiffManager().GetWeaponObjects() ) {
					if ( UnityEngine.Random.value <= data.GetProb() / 100.0f ) {
						generatedList.Add( data );
						Game.GetGameCountersManager().IncreaseCounter( "AC_FOUNDED_N_WEAPONS_ITEMS", 1 );
					}
				}
			}
			return generatedList;
		}
		#endregion
	}
}
