/*
 * Pairs a social-network friend's id with their display name.
 */
using UnityEngine;

namespace MIVIZA.SocialNetwork
{
	public struct socialNetFriend {
		public string idFriend;
		public string nameFriend;
		public socialNetFriend(string id, string name)
		{
			idFriend = id;
			nameFriend = name;
		}
	}
}
