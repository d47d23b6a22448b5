/*
 * Holds one player's state for one location: its rank, whether it is open, progress toward the
 * next rank, a record and a room mode. Mode changes are broadcast through MessageSender.
 * AddProgress promotes the rank through the gameplay resource manager once progress reaches 1.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{

	public class PlayerLocationInfo {
		int locationId;
		LocationRank locationRank;
		bool opened = false;
		float nextRankProgress = 0;
		int record = int.MinValue;
		int roomMode;
		
		public PlayerLocationInfo (int locId, LocationRank rank, bool isOpened, int mode) {
			locationId = locId;
			locationRank = rank;
			opened = isOpened;
			roomMode = mode;
		}
		
		public int GetLocationMode() {
			return roomMode;
		}
		
		public  void SetLocationMode(int m) {
			roomMode = m;
			MessageSender.SendLocationModeChangedMessage(locationId, roomMode);
		}
		
		public void GenerateMode () {
			// Remainders 0 to 6 pick mode 0 and 7 to 9 pick mode 1, so mode 0 gets seven of the
			// ten remainders.
			if (Utils.Random.Next () % 10 <= 6) {
				roomMode = 0;
			} else {
				roomMode = 1;
			}
			MessageSender.SendLocationModeChangedMessage(locationId, roomMode);
		}
		
		public int GetLocationId () {
			return locationId;
		}
		
		public LocationRank GetRank () {
			return locationRank;
		}
		
		public void SetRank (LocationRank rank) {
			locationRank = rank;
		}
		
		public bool IsOpened () {
			return opened;
		}
		
		public void Open () {
			// The door sound plays only on a change from closed to open; reopening an open
			// location is silent.
			if (!opened) {
				if (Singleton<SoundManager>.GetSingleton(false))
					Singleton<SoundManager>.GetSingleton(false).PlayDoorOpen();
			}
			opened = true;
		}
		
		public void Close () {
			opened = false;
		}
		
		public int GetRecord () {
			return record;
		}
		
		public void SetRecord (int r) {
			record = r;
		}
		
		public void SetProgress (float p) {
			nextRankProgress = p;
		}
		
		public void AddProgress (float p) {
			nextRankProgress += p;
			// The overflow is dropped rather than carried: 0.8 plus 0.5 gives 1.3, which then
			// becomes 0 (or 1 at the cap).
			if (nextRankProgress >= 1.0f) {
				LocationRank currentRank = GetRank ();
				LocationRank nextRank = Res.GetGamePlayResourceManager().GetNextRank (currentRank);

				// A Hunter rank whose next rank is also Hunter is treated as the top, so progress
				// is held at 1 and the rank stays.
				if ((currentRank == LocationRank.Hunter) && (nextRank == LocationRank.Hunter)) {
					nextRankProgress = 1.0f;
				}
				else {
					nextRankProgress = 0.0f;
					SetRank(Res.GetGamePlayResourceManager().GetNextRank(GetRank()));
				}
			}
		}
		
		public float GetProgress () {
			return nextRankProgress;
		}
		
		public static PlayerLocationInfo GetDefaultInfo (int locId) {
			return new PlayerLocationInfo(locId, LocationRank.Beginner, false, 0);
		}
		
	}

}
