/*
 * Owns the runtime list of achievements, links game counters to them, and saves and restores their
 * ranks. Load rebuilds the list from the definitions in Res and gives every entry a state, either
 * from the save or a default. It must therefore run before counter events arrive or panels read
 * ranks. GameCounterChanged turns a counter key into an achievement id and runs that achievement's
 * Verify. When a rank opens, Verify calls ResetAchievmentCounter, which maps the id back to its
 * counter and resets it. Saving and loading go through SaveManager under the key from GetSaveKey.
 */
using System.Collections.Generic;

using UnityEngine;

using Veltafen;
using Veltafen.DataResources;

namespace Veltafen.Achievments
{
	public class AchievmentManager : ISaveableObject, ISaveable<AchievmentSaveData>
	{
		/// <summary>
		/// Highest rank an achievement can reach; Verify stops there.
		/// </summary>
		public const int MAX_RANK = 5;
		public const bool ACHIEVMENTS_ENABLED = true;

		private List<Achievment> achievments;

		private static Dictionary<string, int> rx;
		private static Dictionary<string, int> ry;

		public AchievmentManager ()
		{
			// Stays empty until Load replaces it.
			achievments = new List<Achievment> ();
		}

		public List<Achievment> Achievments{get{ return achievments;}}

		// achievments reset by player
		public void ResetAchievments ()
		{
			// Only clears ranks in memory through each state's ResetRank; nothing is saved here.
			foreach (Achievment ac in achievments) {
				ac.ResetState ();
			}
		}

		/// <summary>
		/// A rank counts as opened when it is below the next rank to open: with current rank 2,
		/// ranks 1 and 2 return true and rank 3 returns false. An unknown id gives false.
		/// </summary>
		public bool IsRankOpened (string aid, int rank)
		{
			foreach (Achievment ac in achievments) {
				if (ac.Data.Id == aid && rank < ac.NextNotOpenedRank)
					return true;
			}
		
			return false;
		}

		public Achievment GetAchievment (string aid)
		{
			foreach (Achievment ac in achievments) {
				if (ac.Data.Id == aid)
					return ac;
			}

			return null;
		}

		private void VerifyAchievment (string aid)
		{
			Achievment ac = GetAchievment (aid);
		
			// An id from the table that has no loaded achievement is only logged.
			if (ac != null) {
				ac.Verify ();
			} else {
				Debug.LogError ("not found achievment for key: " + aid);
			}
		}

		public void GameCounterChanged (string key)
		{
			// Counter keys and achievement ids form a fixed one-to-one table, mirrored in
			// ResetAchievmentCounter, so a new pair must be added to both switches. Keys not
			// listed are ignored.
			switch (key) {
			case "AC_MEET_N_PATIENTS":
				VerifyAchievment ("A0001");
				break;
			case "AC_KILL_N_ENEMIES":
				VerifyAchievment ("A0002");
				break;
			case "AC_KILL_N_E0001":
				VerifyAchievment ("A0003");
				break;
			case "AC_KILL_N_E0002":
				VerifyAchievment ("A0004");
				break;
			case "AC_KILL_N_E0003":
				VerifyAchievment ("A0005");
				break;
			case "AC_KILL_N_E0004":
				VerifyAchievment ("A0006");
				break;
			case "AC_SUCCESS_N_SEARCH":
				VerifyAchievment ("A0007");
				break;
			case "AC_FAIL_N_SEARCH":
				VerifyAchievment ("A0008");
				break;
			case "AC_FOUNDED_N_COLLECTION_ITEMS":
				VerifyAchievment ("A0009");
				break;
			case "AC_FOUNDED_N_CHARGE_ITEMS":
				VerifyAchievment ("A0010");
				break;
			case "AC_FOUNDED_N_WEAPONS_ITEMS":
				VerifyAchievment ("A0011");
				break;
			case "AC_BUY_N_STORE_ITEMS":
				VerifyAchievment ("A0012");
				break;
			case "AC_BUY_N_TOOLS_ITEMS":
				VerifyAchievment ("A0013");
				break;
			case "AC_USE_N_TOOLS":
				VerifyAchievment ("A0014");
				break;
			case "AC_BUY_N_STORE_BONUSES":
				VerifyAchievment ("A0015");
				break;
			case "AC_BUY_N_STORE_FOODS":
				VerifyAchievment ("A0016");
				break;
			case "AC_CHARGE_N_COLLECTIONS":
				VerifyAchievment ("A0017");
				break;
			case "AC_USE_N_CHARGE_ITEMS":
				VerifyAchievment ("A0018");
				break;
			case "AC_N_FRIENDS":
				VerifyAchievment ("A0019");
				break;
			case "AC_RECEIVE_N_GIFTS":
				VerifyAchievment ("A0020");
				break;
			case "AC_SEND_N_GIFTS":
				VerifyAchievment ("A0021");
				break;
			case "AC_PLAYER_LEVEL_N":
				VerifyAchievment ("A0022");
				break;
			case "AC_RESTORE_N_HEALTH":
				VerifyAchievment ("A0023");
				break;
			case "AC_COMPLETE_N_SIDE_QUESTS":
				VerifyAchievment ("A0024");
				break;
			case "AC_ADD_N_SILVER":
				VerifyAchievment ("A0025");
				break;
			case "AC_HALLWAY_COUNTER":
				VerifyAchievment ("A0026");
				break;
			case "AC_EVERY_DAY_BONUS_COUNTER":
				VerifyAchievment ("A0027");
				break;
			}
		}

	
		public void ResetAchievmentCounter (string aid)
		{
			// Reverse of the table in GameCounterChanged; ids not listed reset nothing.
			switch (aid) {
			case "A0001":
				Game.GetGameCountersManager ().ResetCounter ("AC_MEET_N_PATIENTS");
				break;
			case "A0002":
				Game.GetGameCountersManager ().ResetCounter ("AC_KILL_N_ENEMIES");
				break;
			case "A0003":
				Game.GetGameCountersManager ().ResetCounter ("AC_KILL_N_E0001");
				break;
			case "A0004":
				Game.GetGameCountersManager ().ResetCounter ("AC_KILL_N_E0002");
				break;
			case "A0005":
				Game.GetGameCountersManager ().ResetCounter ("AC_KILL_N_E0003");
				break;
			case "A0006":
				Game.GetGameCountersManager ().ResetCounter ("AC_KILL_N_E0004");
				break;
			case "A0007":
				Game.GetGameCountersManager ().ResetCounter ("AC_SUCCESS_N_SEARCH");
				break;
			case "A0008":
				Game.GetGameCountersManager ().ResetCounter ("AC_FAIL_N_SEARCH");
				break;
			case "A0009":
				Game.GetGameCountersManager ().ResetCounter ("AC_FOUNDED_N_COLLECTION_ITEMS");
				break;
			case "A0010":
				Game.GetGameCountersManager ().ResetCounter ("AC_FOUNDED_N_CHARGE_ITEMS");
				break;
			case "A0011":
				Game.GetGameCountersManager ().ResetCounter ("AC_FOUNDED_N_WEAPONS_ITEMS");
				break;
			case "A0012":
				Game.GetGameCountersManager ().ResetCounter ("AC_BUY_N_STORE_ITEMS");
				break;
			case "A0013":
				Game.GetGameCountersManager ().ResetCounter ("AC_BUY_N_TOOLS_ITEMS");
				break;
			case "A0014":
				Game.GetGameCountersManager ().ResetCounter ("AC_USE_N_TOOLS");
				break;
			case "A0015":
				Game.GetGameCountersManager ().ResetCounter ("AC_BUY_N_STORE_BONUSES");
				break;
			case "A0016":
				Game.GetGameCountersManager ().ResetCounter ("AC_BUY_N_STORE_FOODS");
				break;
			case "A0017":
				Game.GetGameCountersManager ().ResetCounter ("AC_CHARGE_N_COLLECTIONS");
				break;
			case "A0018":
				Game.GetGameCountersManager ().ResetCounter ("AC_USE_N_CHARGE_ITEMS");
				break;
			case "A0019":
				Game.GetGameCountersManager ().ResetCounter ("AC_N_FRIENDS");
				break;
			case "A0020":
				Game.GetGameCountersManager ().ResetCounter ("AC_RECEIVE_N_GIFTS");
				break;
			case "A0021":
				Game.GetGameCountersManager ().ResetCounter ("AC_SEND_N_GIFTS");
				break;
			case "A0022":
				Game.GetGameCountersManager ().ResetCounter ("AC_PLAYER_LEVEL_N");
				break;
			case "A0023":
				Game.GetGameCountersManager ().ResetCounter ("AC_RESTORE_N_HEALTH");
				break;
			case "A0024":
				Game.GetGameCountersManager ().ResetCounter ("AC_COMPLETE_N_SIDE_QUESTS");
				break;
			case "A0025":
				Game.GetGameCountersManager ().ResetCounter ("AC_ADD_N_SILVER");
				break;
			case "A0026":
				Game.GetGameCountersManager ().ResetCounter ("AC_HALLWAY_COUNTER");
				break;
			case "A0027":
				Game.GetGameCountersManager ().ResetCounter ("AC_EVERY_DAY_BONUS_COUNTER");
				break;
			}
		}

		/// <summary>
		/// Stores only the id and rank of each achievement; achievements whose state is still null
		/// are left out.
		/// </summary>
		public AchievmentSaveData GetSaveable ()
		{
			List<AchievmentSaveInfo> saveInfo = new List<AchievmentSaveInfo> ();
			foreach (Achievment ac in achievments) {
				AchievmentState state = ac.State;
				if (state != null) {
					saveInfo.Add (new AchievmentSaveInfo (){ id = state.Id, rank = state.Rank});
				}
			}

			return new AchievmentSaveData (){ saveList = saveInfo };
		}

		public void Save ()
		{
			SaveManager.Save<AchievmentSaveData> (this);
		}

		public void Load ()
		{
			AchievmentSaveData data = SaveManager.Load<AchievmentSaveData> (this);

			// The list is rebuilt from the definitions, so achievements missing from the save get
			// a default state, and saved ids with no current definition are dropped.
			this.achievments = new List<Achievment> ();
			foreach (AchievmentData ad in Res.GetAchievments()) {
				achievments.Add (new Achievment (ad));
			}

			// No save data, no save list, or no saved entry for an id each fall back to
			// AchievmentState.GetDefaultState.
			if (data != null) {
				if (data.saveList != null) {
					foreach (Achievment ac in achievments) {
						AchievmentSaveInfo ssi = GetAchievmentSaveInfo (data.saveList, ac.Data.Id);
						if (ssi != null) {
							ac.SetState (new AchievmentState (ssi.id, ssi.rank));
						} else {
							ac.SetState (AchievmentState.GetDefaultState (ac.Data.Id));
						}
					}
				} else {
					foreach (Achievment ac in achievments) {
						ac.SetState (AchievmentState.GetDefaultState (ac.Data.Id));
					}
				}
			} else {
				foreach (Achievment ac in achievments) {
					ac.SetState (AchievmentState.GetDefaultState (ac.Data.Id));
				}
			}
		}
		
		public string GetSaveKey ()
		{
			return "ACHIEVMENTS";
		}

		private AchievmentSaveInfo GetAchievmentSaveInfo (List<AchievmentSaveInfo> lst, string id)
		{
			// Linear search; if ids are duplicated, the first saved entry wins.
			foreach (AchievmentSaveInfo si in lst) {
				if (si.id == id)
					return si;
			}

			return null;
		}
	}

	/// <summary>
	/// Saved form of one achievement's progress.
	/// </summary>
	public class AchievmentSaveInfo
	{
		public string id;
		public int rank;
	}

	/// <summary>
	/// Root object passed to SaveManager; Load treats a null saveList like a missing save.
	/// </summary>
	public class AchievmentSaveData
	{
		public List<AchievmentSaveInfo> saveList;
	}
}
