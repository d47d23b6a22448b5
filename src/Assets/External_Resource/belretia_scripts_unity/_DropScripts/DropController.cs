/*
 * Spawns a reward icon and drops it from a start point to a random nearby end point. DropReward
 * gets a fresh icon for the reward type through GetObject, then hands it the start, end, duration
 * and reward.
 */
using UnityEngine;
using System;
namespace Veltafen {
	[AddComponentMenu("Game/Drop/Drop Controller")]
	public class DropController : Singleton<DropController> {

		public void DropReward (Reward reward, Vector3 start, float time) {
			GetObject(reward.GetRewardType()).Drop(start, GetDropEnd(start), time, reward);
		}

		private DropObject GetSilverObject() {
			// Each call instantiates a new icon and adds a new DropObject to it.
			var ext = (GameObject)Instantiate(PrefabsHolder.GetSilverIconPrefab());
			return ext.AddComponent<DropObject>();
		}

		private DropObject GetGoldObject() {
			var ext = (GameObject)Instantiate(PrefabsHolder.GetGoldIconPrefab());
			return ext.AddComponent<DropObject>();
		}

		private DropObject GetExpObject() {
			var ext = (GameObject)Instantiate(PrefabsHolder.GetExpIconPrefab());
			return ext.AddComponent<DropObject>();
		}

		public DropObject GetObject(RewardType rType) {
			switch(rType) {
			case RewardType.exp: 	return GetExpObject();
			case RewardType.gold:	return GetGoldObject();
			case RewardType.silver:	return GetSilverObject();
			// Unlisted reward types fall back to the experience icon.
			default: 				return GetExpObject();
			}
		}

		/// <summary>
		/// The end lies within 400 units left or right and 0 to 200 below the start, with the same
		/// z; random values 0.75 and 0.5 give (x+100, y-100).
		/// </summary>
		private Vector3 GetDropEnd(Vector3 start) {
			var px = UnityEngine.Random.value * 2.0f - 1.0f;
			var py = UnityEngine.Random.value;
			float X = start.x + 400f * px;
			float Y = start.y - 200f * py;
			float Z = start.z;
			return new Vector3(X, Y, Z);
		}
	}
}
