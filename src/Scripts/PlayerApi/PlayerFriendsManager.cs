/*
 * Holds an empty FriendData list and reports a friends count drawn from the shared random
 * generator rather than from stored data.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI {
	public class FriendData {

		public FriendData () {
		}
	}

	public class PlayerFriendsManager {
		
		List <FriendData> friendDataList;
		
		public PlayerFriendsManager () {
			friendDataList = new List<FriendData>();
		}
		/// <summary>
		/// Remainder modulo 40, so a non-negative draw gives 0 to 39, and repeated calls can
		/// differ.
		/// </summary>
		public int GetFriendsCount () {
			return Utils.Random.Next () % 40;
		}
		
	}
}
