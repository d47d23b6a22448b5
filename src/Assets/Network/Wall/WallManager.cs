/*
 * Holds the walls the client knows about and routes message, removal and status calls to the wall
 * whose id matches. AddWall keeps the first wall stored for an id, while SetWall replaces any
 * existing one. Marking an entry completed also reports it through MessageSender.
 */
using UnityEngine;
using Veltafen.Network;
using System.Collections.Generic;
using Veltafen.Data;

namespace Veltafen.Network
{
	public class WallManager
	{
	
		private List<Wall> walls;


		public WallManager ()
		{
			walls = new List<Wall> ();
		}

		public Wall GetWall (long id)
		{
			foreach (Wall wall in this.walls)
			{
				if (wall.GetId () == id)
				{
					return wall;
				}
			}

			return null;
		}

        public Wall GetPlayerWall()
        {
            foreach (Wall wall in this.walls)
            {
                // Compares each wall against the current player's id, which is fetched from the
                // storage manager's user manager again on every iteration; returns null when that
                // wall is not loaded.
                if (wall.GetId() == Game.StorageManager.GetUserManager().GetPlayerId())
                {
                    return wall;
                }
            }

            return null;
        }

		public void AddWall (Wall w)
		{
            if (!this.ContainsWall(w.GetId()))
            {
			    walls.Add (w);
            }
		}

		public bool ContainsWall (long id)
		{
			foreach (Wall wall in this.walls)
			{
				if (wall.GetId () == id)
				{
					return true;
				}
			}

			return false;


		}

		public void RemoveWall (long id)
		{
			List<Wall> temp = new List<Wall>();

			foreach (Wall wall in this.walls)
			{
				if (wall.GetId () == id)
				{
					temp.Add (wall);

				}
			}

			foreach (Wall wall in temp)
			{
				this.walls.Remove (wall);
			}


		}

		public void SetWall (Wall w)
		{
			// Removing first and then appending leaves exactly one wall with this id, placed at
			// the end of the list.
			RemoveWall (w.GetId ());
			walls.Add (w);
		}

        public IWallEntry AddWallMessage(long wall, long sender, long msgId, string msg, string sender_name, int sender_level, int sender_avatar)
        {
            if (ContainsWall(wall))
            {
                Wall w = GetWall(wall);
                return w.AddEntry(sender, msgId, msg, sender_name, sender_level, sender_avatar);
            }
            // Returns null when the wall is not loaded, so callers must check the result before
            // using the entry.
            return null;
        }

		public void RemoveWallMessage (long wall, long msgId)
		{
			foreach (Wall w in walls)
			{
                if (w.GetId() == wall)
                {
                    w.RemoveEntry(msgId);
                }
			}
		}

		public void PrintWall (long wall)
		{
			Wall w = GetWall (wall);
			if (w != null)
				w.Print ();
		}

        public void SetCompletedStatus(long wallId, long entryId)
        {
            foreach (Wall w in walls)
            {
                if (w.GetId() == wallId)
                {
                    w.SetCompletedStatus(entryId);
                    // Sent once for each wall with this id, even when no entry matched entryId.
                    MessageSender.SendCompletedHandlerSettedMessage(wallId, entryId);
                }
            }
        }

        public int GetCompletedStatus(long wallId, long entryId)
        {
            foreach (Wall w in walls)
            {
                if (w.GetId() == wallId)
                {
                    return w.GetStatus(entryId);
                }
            }
            // 0 for an unknown wall, the same value Wall.GetStatus gives for an unknown entry.
            return 0;
        }
	}
}
