/*
 * Holds the gameplay tables: exp thresholds and base health per level, object counts and record
 * points per rank, the base search time and a mode counter. Read builds the level lists from the
 * level children in document order, so list index i holds level i + 1. The per-level getters clamp
 * the requested level into that range.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class GamePlayResourceManager
	{
		private List<int> levelExp;        // exp needed for level i + 1
		private List<int> levelHealth;     // base max health at level i + 1
		private int baseSearchTime;
		private int gameModeCounter;
		private Dictionary<LocationRank, int> groupCounts;
		private Dictionary<LocationRank, int> recordPoints; // points per second left of the base search time

		public GamePlayResourceManager(List<int> levelExp, List<int> levelHealth, int baseSearchTime, int gameModeCounter,
			Dictionary<LocationRank, int> groupCounts, Dictionary<LocationRank, int> recordPoints)
		{
			this.levelExp = levelExp;
			this.levelHealth = levelHealth;
			this.baseSearchTime = baseSearchTime;
			this.gameModeCounter = gameModeCounter;
			this.groupCounts = groupCounts;
			this.recordPoints = recordPoints;
		}

		public int GetExpForLevel(int level)
		{
			// The level is clamped to 1..Count before it becomes an index. With three levels,
			// level 5 reads index 2 and level 0 reads index 0. The list needs at least one entry.
			int i = System.Math.Max(1, System.Math.Min(level, levelExp.Count)) - 1;
			return levelExp[i];
		}

		public int GetLevelForExp(int exp)
		{
			int level = 1;
			// Keeps the last level whose threshold the exp reaches. With thresholds 0, 100, 250,
			// an exp of 120 gives level 2. Exp below every threshold, or an empty list, gives 1.
			for (int i = 0; i < levelExp.Count; i++)
			{
				if (exp >= levelExp[i])
				{
					level = i + 1;
				}
			}
			return level;
		}

		public int GetBaseMaxHealthForLevel(int level)
		{
			int i = System.Math.Max(1, System.Math.Min(level, levelHealth.Count)) - 1;
			return levelHealth[i];
		}

		public int GetBaseSearchTime()
		{
			return baseSearchTime;
		}

		public int GetGameModeCounter()
		{
			return gameModeCounter;
		}

		// how many objects a search of a room of this rank asks for
		public int GetGroupCount(LocationRank rank)
		{
			return groupCounts[rank];
		}

		public LocationRank GetNextRank(LocationRank rank)
		{
			// Hunter is the top rank and maps to itself; any other rank moves to the next enum
			// value.
			return rank == LocationRank.Hunter ? LocationRank.Hunter : rank + 1;
		}

		// the score of a search that took searchTime seconds in a room of this rank
		public int GetRoomRecordPoints(float searchTime, LocationRank rank)
		{
			// The time is truncated and overtime gives zero. A base of 120 and a search of 45.7
			// seconds leave 75 seconds, which is then multiplied by the rank's points.
			int secondsLeft = System.Math.Max(0, baseSearchTime - (int)searchTime);
			return secondsLeft * recordPoints[rank];
		}

		public static GamePlayResourceManager Read(XmlNode parent)
		{
			List<int> exp = new List<int>();
			List<int> health = new List<int>();
			Dictionary<LocationRank, int> groups = new Dictionary<LocationRank, int>();
			Dictionary<LocationRank, int> points = new Dictionary<LocationRank, int>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "level")
				{
					exp.Add(node.GetIntAttribute("exp"));
					health.Add(node.GetIntAttribute("health"));
				}
				else if (node.Name == "rank")
				{
					// A repeated rank overwrites its earlier counts.
					LocationRank rank = (LocationRank)System.Enum.Parse(typeof(LocationRank), node.GetStringAttribute("rank"));
					groups[rank] = node.GetIntAttribute("objects");
					points[rank] = node.GetIntAttribute("record_points");
				}
			}
			return new GamePlayResourceManager(exp, health, parent.GetIntAttribute("search_time"),
				parent.GetIntAttribute("game_mode_counter"), groups, points);
		}
	}
}
