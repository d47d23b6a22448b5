/*
 * Holds a player's own user data together with a list of friends' user data.
 */
using System.Collections.Generic;
using Veltafen.Data;

namespace Veltafen.Network.Data
{

	public class BasePlayerData
	{
		public UserData Player { get; set; }

		public List<UserData> Friends { get; set; }

		public BasePlayerData()
		{

		}
	}
}
