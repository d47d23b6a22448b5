/*
 * Holds the local player's UserData and hands it out by id, refreshing its name, level and avatar
 * from Game.GetPlayerStats() on each GetUser call so the returned object matches live stats.
 */
using Veltafen;

namespace Veltafen.Data
{
    //
	// Manages all non-trival user related data
	//
	public class UserDataManager
	{
		UserData player;

		//
		// Constructors
		//
		public UserDataManager (UserData player)
		{
			this.player = player;
		}

		public UserDataManager ()
		{
			this.player = null;
		}

		public long GetPlayerId()
		{
			// With no player set the id falls back to 1, yet GetUser(1) still returns null because
			// it also requires a player.
			if (player == null)
				return 1;
			return this.player.GetId();
		}

		public void SetPlayer(UserData p)
		{
			this.player = p;
		}

		public UserData GetUser(long id)
		{
			if (id == this.GetPlayerId() && player != null)
			{
				if (player.GetName() 	!= 	Game.GetPlayerStats().GetName())
				{
					player.SetName(Game.GetPlayerStats().GetName());
				}
				
				if (player.GetLevel()	!= 	Game.GetPlayerStats().GetLevel())
				{
					player.SetLevel(Game.GetPlayerStats().GetLevel());
				}
				
				if (player.GetAvatarId()!= 	Game.GetPlayerStats().GetAvatar())
				{
					player.SetAvatar(Game.GetPlayerStats().GetAvatar());
                }
				
                return this.player;
            }
			return null;
		}
	}
}
