/*
 * Keeps named integer counters of player activity for achievements and persists them through
 * SaveManager. IncreaseCounter and SetCounter update a dictionary entry and then tell the
 * achievement manager which key changed. ResetCounter and GetCounter change or create entries
 * without telling it. Load rebuilds the dictionary from the fixed key list, so only those keys
 * survive a reload, and ResetCounters zeroes every present key and saves the whole game.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Veltafen;

namespace Veltafen.Achievments {
	public class GameCountersManager : ISaveableObject, ISaveable<GameCounterSaveData> {
		public const string AC_MEET_N_PATIENTS = "AC_MEET_N_PATIENTS";
		public const string AC_KILL_N_ENEMIES = "AC_KILL_N_ENEMIES";
		public const string AC_KILL_N_E0001 = "AC_KILL_N_E0001";
		public const string AC_KILL_N_E0002 = "AC_KILL_N_E0002";
		public const string AC_KILL_N_E0003 = "AC_KILL_N_E0003";
		public const string AC_KILL_N_E0004 = "AC_KILL_N_E0004";
		public const string AC_SUCCESS_N_SEARCH = "AC_SUCCESS_N_SEARCH";
		public const string AC_FAIL_N_SEARCH = "AC_FAIL_N_SEARCH";
		public const string AC_FOUNDED_N_COLLECTION_ITEMS = "AC_FOUNDED_N_COLLECTION_ITEMS";
		public const string AC_FOUNDED_N_CHARGE_ITEMS = "AC_FOUNDED_N_CHARGE_ITEMS";
		public const string AC_FOUNDED_N_WEAPONS_ITEMS = "AC_FOUNDED_N_WEAPONS_ITEMS";
		public const string AC_BUY_N_STORE_ITEMS = "AC_BUY_N_STORE_ITEMS";
		public const string AC_BUY_N_TOOLS_ITEMS = "AC_BUY_N_TOOLS_ITEMS";
		public const string AC_USE_N_TOOLS = "AC_USE_N_TOOLS";
		public const string AC_BUY_N_STORE_BONUSES = "AC_BUY_N_STORE_BONUSES";
		public const string AC_BUY_N_STORE_FOODS = "AC_BUY_N_STORE_FOODS";
		public const string AC_CHARGE_N_COLLECTIONS = "AC_CHARGE_N_COLLECTIONS";
		public const string AC_USE_N_CHARGE_ITEMS = "AC_USE_N_CHARGE_ITEMS";
		public const string AC_N_FRIENDS = "AC_N_FRIENDS";
		public const string AC_RECEIVE_N_GIFTS = "AC_RECEIVE_N_GIFTS";
		public const string AC_SEND_N_GIFTS = "AC_SEND_N_GIFTS";
		public const string AC_PLAYER_LEVEL_N = "AC_PLAYER_LEVEL_N";
		public const string AC_RESTORE_N_HEALTH = "AC_RESTORE_N_HEALTH";
		public const string AC_COMPLETE_N_SIDE_QUESTS = "AC_COMPLETE_N_SIDE_QUESTS";
		public const string AC_ADD_N_SILVER = "AC_ADD_N_SILVER";
		public const string AC_HALLWAY_COUNTER = "AC_HALLWAY_COUNTER";
		public const string AC_EVERY_DAY_BONUS_COUNTER = "AC_EVERY_DAY_BONUS_COUNTER";
		
		/// <summary>
		/// Counter values by key; any key string is accepted at run time, and a missing key is
		/// added on first use.
		/// </summary>
		private Dictionary<string, int> dCounters;
		
		public GameCountersManager() {
			dCounters = new Dictionary<string, int>();
		}

		/// <summary>
		/// Fixed set of keys that Load seeds with 0; saved counters whose key is not in this set
		/// are dropped on load.
		/// </summary>
		private string[] GetKeys() {
			string[] keys = new string[] {
				AC_MEET_N_PATIENTS, AC_KILL_N_ENEMIES, AC_KILL_N_E0001, AC_KILL_N_E0002, AC_KILL_N_E0003, AC_KILL_N_E0004, AC_SUCCESS_N_SEARCH, AC_FAIL_N_SEARCH, AC_FOUNDED_N_COLLECTION_ITEMS, AC_FOUNDED_N_CHARGE_ITEMS, AC_FOUNDED_N_WEAPONS_ITEMS, AC_BUY_N_STORE_ITEMS, AC_BUY_N_TOOLS_ITEMS, AC_USE_N_TOOLS, AC_BUY_N_STORE_BONUSES, AC_BUY_N_STORE_FOODS, AC_CHARGE_N_COLLECTIONS, AC_USE_N_CHARGE_ITEMS, AC_N_FRIENDS, AC_RECEIVE_N_GIFTS, AC_SEND_N_GIFTS, AC_PLAYER_LEVEL_N, AC_RESTORE_N_HEALTH, AC_COMPLETE_N_SIDE_QUESTS, AC_ADD_N_SILVER, AC_HALLWAY_COUNTER, AC_EVERY_DAY_BONUS_COUNTER
			};

			return keys;
		}

		/// <summary>
		/// Builds a fresh dictionary with the same keys at 0, swaps it in, then saves the whole
		/// game through Game.Save.
		/// </summary>
		public void ResetCounters() {
			Dictionary<string, int> dCs = new Dictionary<string, int>();
			
			if(dCounters != null) {
				foreach(string k in dCounters.Keys) {
					dCs.Add(k, 0);
				}
			}
			
			dCounters = dCs;
			
			Game.Save();
		}
		
		/// <summary>
		/// Adds c to the counter, creating it at c if missing (3 plus 2 gives 5), then passes the
		/// key to the achievement manager's GameCounterChanged; int addition is unchecked by
		/// default, so huge totals wrap.
		/// </summary>
		public void IncreaseCounter(string KEY, int c) {
			if(dCounters.ContainsKey(KEY)) {
				dCounters[KEY] += c;
			} else {
				dCounters.Add(KEY, c);
			}
			
			Game.GetAchievmentManager().GameCounterChanged(KEY);
		}
		
		/// <summary>
		/// Overwrites the value instead of adding to it, then notifies the achievement manager the
		/// same way.
		/// </summary>
		public void SetCounter(string KEY, int c) {
			if(dCounters.ContainsKey(KEY)) {
				dCounters[KEY] = c;
			} else {
				dCounters.Add(KEY, c);
			}
			
			Game.GetAchievmentManager().GameCounterChanged(KEY);
		}
		
		/// <summary>
		/// Unlike the two setters above, this does not notify the achievement manager.
		/// </summary>
		public void ResetCounter(string KEY) {
			if(dCounters.ContainsKey(KEY)) {
				dCounters[KEY] = 0;
			} else {
				dCounters.Add(KEY, 0);
			}
		}
		
		/// <summary>
		/// Reading a missing key inserts it at 0 and returns 0, so reads can also grow the
		/// dictionary.
		/// </summary>
		public int GetCounter(string KEY) {
			if(dCounters.ContainsKey(KEY)) {
				return dCounters[KEY];
			}

			dCounters.Add(KEY, 0);
			
			return dCounters[KEY];
		}
		
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			
			foreach(string k in dCounters.Keys) {
				sb.AppendFormat("{0} : {1}", k, dCounters[k]);
				sb.AppendLine();
			}
			
			return sb.ToString();
		}
		
		/// <summary>
		/// Flattens the dictionary into key/count pairs for SaveManager, in dictionary enumeration
		/// order.
		/// </summary>
		public GameCounterSaveData GetSaveable() {
			GameCounterSaveData data = new GameCounterSaveData();
			
			List<GameCounterSaveInfo> list = new List<GameCounterSaveInfo>();
			
			foreach(KeyValuePair<string, int> pair in dCounters) {
				list.Add(new GameCounterSaveInfo() {
					key = pair.Key,
					count = pair.Value
				});
			}
			
			data.saveList = list;
			
			return data;
		}
		
		public void Save() {
			SaveManager.Save(this);
		}

		/// <summary>
		/// Starts from every fixed key at 0, then copies saved counts only for keys in that set; a
		/// missing save or list leaves all counters at 0.
		/// </summary>
		public void Load() {
			GameCounterSaveData data = SaveManager.Load(this);
			
			dCounters = new Dictionary<string, int>();

			string[] keys = GetKeys();

			foreach(string s in keys) {
				dCounters.Add(s, 0);
			}

			if(data != null && data.saveList != null) {
				foreach(GameCounterSaveInfo info in data.saveList) {
					if(dCounters.ContainsKey(info.key)) {
						dCounters[info.key] = info.count;
					}
				}
			}
		}
		
		public string GetSaveKey() {
			return "GAME_COUNTERS_MANAGER";
		}
	}
	
	/// <summary>
	/// One saved counter, produced by GetSaveable and read back by Load.
	/// </summary>
	public class GameCounterSaveInfo {	
		public string key;
		public int count;
	}
	
	public class GameCounterSaveData	{
		public List<GameCounterSaveInfo> saveList;
	}
}
