/*
 * Owns the list of active bonuses, counts them down and persists them. AddBonus restarts an
 * existing bonus or creates, starts and announces a new one. UpdateBonuses subtracts elapsed time,
 * removes expired entries with a removed message and a panel warning, and saves about every 5
 * seconds. Load subtracts the wall-clock time since the save from each remaining time, so bonuses
 * keep expiring while the game is closed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen {
	public class ActiveBonusManager : ISaveableObject, ISaveable<ActiveBonusManager.SaveInfo> {
		public const string EXP_BONUS_ID = "BON001";
		public const string SILVER_BONUS_ID = "BON002";
		public const string DROP_COLLECTION_ITEM_BONUS_ID = "BON003";
		public const string HEALTH_BONUS_ID = "BON004";
		public const string DROP_INGREDIENTS_ON_25_ID = "BON005";
		public const string EXP_ON_100_ID = "BON006";
		public const string SILVER_ON_100_ID = "BON007";
		public const string DROP_ON_50_COLLECTION_ITEM_ID = "BON008";
		public const string HEALTH_IN_4_ID = "BON009";
		public const string DROP_INGREDIENT_ON_50 = "BON010";
		
		public class SaveInfo {
			public List<SaveData> sBonuses;
		}
		
		/// <summary>
		/// saveTime stamps the moment of saving, so Load can subtract the time that passed before
		/// the next load.
		/// </summary>
		public class SaveData {
			public string bonusId;
			public float remainingTime;
			public DateTime saveTime;
		}
		
		List<ActiveBonusInfo> bonuses = new List<ActiveBonusInfo>();
		
		private float innerTimer;

		/// <summary>
		/// Pushes every bonus past its end without removing it; the next UpdateBonuses removes them
		/// and sends the removed messages.
		/// </summary>
		public void Clear() {
			foreach(ActiveBonusInfo abi in bonuses) {
				abi.RemoveDelta(1000000.0f);
			}
		}

		/// <summary>
		/// A repeated id resets the timer to the full duration instead of stacking, and sends no
		/// added message.
		/// </summary>
		public void AddBonus(string bID) {
			if(Contains(bID)) {
				GetInfo(bID).Restart();
			} else {
				ActiveBonusInfo abi = new ActiveBonusInfo(bID);
				
				abi.Start();
				
				bonuses.Add(abi);

				Debug.Log("info for bonus: " + bID + " created");
				
				MessageSender.SendActiveBonusAddedMessage(abi);
			}
			
		}
		
		private bool Contains(string bID) {
			bool result = false;
			foreach(ActiveBonusInfo info in bonuses) {
				if(info.GetData().GetId() == bID) {
					result = true;
					break;
				}
			}
			
			return result;
		}
		
		private ActiveBonusInfo GetInfo(string bID) {
			foreach(ActiveBonusInfo info in bonuses) {
				if(info.GetData().GetId() == bID) {
					return info;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Collects expired entries first and removes them afterwards, because removing from
		/// bonuses inside its own foreach would throw.
		/// </summary>
		private void RemoveNotStartedBonuses() {
			List<ActiveBonusInfo> NotStarterBonuses = new List<ActiveBonusInfo>();
			foreach(ActiveBonusInfo info in bonuses) {
				if(info.IsStarted() == false) {
					NotStarterBonuses.Add(info);
				}
			}
			
			foreach(ActiveBonusInfo info in NotStarterBonuses) {
				bonuses.Remove(info);

				MessageSender.SendActiveBonusRemovedMessage(info);

				if(Singleton<ActiveBonusPanel>.GetSingleton(false)) {
					Singleton<ActiveBonusPanel>.GetSingleton(false).ShowBonusEndedWarning(info.GetData().GetId());
				}
			}
		}
		
		/// <summary>
		/// The caller's dt drives the bonus countdown, but the 5-second save timer uses
		/// Time.deltaTime directly.
		/// </summary>
		public void UpdateBonuses(float dt) {
			foreach(ActiveBonusInfo info in bonuses) {
				info.RemoveDelta(dt);
			}
			
			RemoveNotStartedBonuses();
			
			innerTimer += Time.deltaTime;
			if(innerTimer >= 5.0f) {
				innerTimer = 0.0f;

				Save();
			}
		}

		public List<ActiveBonusInfo> GetActiveBonuses() {
			return bonuses;
		}

		public bool HasActiveBonus(string bonusId) {
			for(int i = 0; i < bonuses.Count; ++i) {
				if(bonuses[i].GetData().GetId() == bonusId) {
					return true;
				}
			}

			return false;
		}

		public SaveInfo GetSaveable() {
			List<SaveData> sdata = new List<SaveData>();
			
			foreach(ActiveBonusInfo info in bonuses) {
				sdata.Add(new SaveData() {
						bonusId = info.GetData().GetId(),
						remainingTime = info.GetRemainingTime(),
						saveTime = DateTime.Now
					});
			}
			
			
			return new SaveInfo() {
				sBonuses = sdata
			};
		}
		
		public void Save() {
			SaveManager.Save(this);
		}
		
		public void Load() {
			SaveInfo data = SaveManager.Load(this);
			
			if(data != null && data.sBonuses != null) {
				
				// The current list is replaced only when save data exists; otherwise it is kept as
				// it is.
				bonuses = new List<ActiveBonusInfo>();
				
				foreach(SaveData info in data.sBonuses) {
					// For example, 600 s left and saved 200 s ago gives an rTime of 400; saved 700
					// s ago gives −100, so the bonus is dropped and an ended warning is requested.
					float diffTime = (float)((DateTime.Now - info.saveTime).TotalSeconds);
					
					float rTime = info.remainingTime - diffTime;
					
					if(rTime > 0.0f) {
						ActiveBonusInfo abi = new ActiveBonusInfo(info.bonusId);
						
						abi.StartWithRemainingTime(rTime);
						
						bonuses.Add(abi);
						
						MessageSender.SendActiveBonusAddedMessage(abi);
					} else {
						if(Singleton<ActiveBonusPanel>.GetSingleton(false)) {
							Singleton<ActiveBonusPanel>.GetSingleton(false).ShowBonusEndedWarning(info.bonusId);
						}
					}
				}
			}
		}
		
		public string GetSaveKey() {
			return "ACTIVE_BONUSES_KEY";
		}

		public List<ActiveBonusInfo> GetBonuses() {
			return bonuses;
		}
	}
}
