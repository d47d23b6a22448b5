/*
 * Describes a location read from one location element: its id, name key, scene, type, linked
 * location ids, an unlock rule and per-rank tables. Read parses the links attribute and the child
 * elements. LocationReward and LocationProgress store per-rank values in dictionaries whose
 * getters return 0 for a rank with no entry, as GetReqHealth does for required health.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class Location : ILocation
	{
		private int id;
		private string nameId;
		private string scene;
		private LocationType type;
		private List<int> linkedLocations;
		private LocationReward reward;
		private Dictionary<LocationRank, int> reqHealth;
		private LocationUnlockInfo unlockInfo;
		private LocationProgress progress;

		public Location(int id, string nameId, string scene, LocationType type, List<int> linkedLocations,
			LocationReward reward, Dictionary<LocationRank, int> reqHealth, LocationUnlockInfo unlockInfo, LocationProgress progress)
		{
			this.id = id;
			this.nameId = nameId;
			this.scene = scene;
			this.type = type;
			this.linkedLocations = linkedLocations;
			this.reward = reward;
			this.reqHealth = reqHealth;
			this.unlockInfo = unlockInfo;
			this.progress = progress;
		}

		public int GetId() { return id; }

		/// <summary>
		/// The stored key is passed to Localization on every call.
		/// </summary>
		public string GetName() { return Localization.GetText(nameId); }

		public string GetScene() { return scene; }

		public LocationType GetLocationType() { return type; }

		/// <summary>
		/// The caller gets the stored list itself, so changes to it change this location.
		/// </summary>
		public List<int> GetLinkedLocations() { return linkedLocations; }

		public LocationReward GetReward() { return reward; }

		public int GetReqHealth(LocationRank rank)
		{
			int health;
			// A rank with no rank element requires 0 health.
			return reqHealth.TryGetValue(rank, out health) ? health : 0;
		}

		public LocationUnlockInfo GetUnlockInfo() { return unlockInfo; }

		public LocationProgress GetProgress() { return progress; }

		// <location id name scene type links> with <unlock price money min_level/> and one <rank rank exp silver health progress/> per rank
		public static Location Read(XmlNode node)
		{
			List<int> links = new List<int>();
			// Empty entries are dropped, so links="" gives no links and "1,,3" gives 1 and 3. A
			// non-numeric entry makes int.Parse throw.
			foreach (string s in node.GetStringAttribute("links").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				links.Add(int.Parse(s));
			}
			LocationReward reward = new LocationReward();
			LocationProgress progress = new LocationProgress();
			Dictionary<LocationRank, int> health = new Dictionary<LocationRank, int>();
			// Without an unlock element, the location costs 0 gold and needs level 1. If several
			// unlock elements are given, the last one wins.
			LocationUnlockInfo unlock = new LocationUnlockInfo(0, MoneyType.gold, 1);
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == "unlock")
				{
					unlock = new LocationUnlockInfo(child.GetIntAttribute("price"),
						(MoneyType)System.Enum.Parse(typeof(MoneyType), child.GetStringAttribute("money")), child.GetIntAttribute("min_level"));
				}
				else if (child.Name == "rank")
				{
					// Each rank element fills all three tables for its rank; a repeated rank
					// overwrites the earlier one.
					LocationRank rank = (LocationRank)System.Enum.Parse(typeof(LocationRank), child.GetStringAttribute("rank"));
					reward.Set(rank, child.GetIntAttribute("exp"), child.GetIntAttribute("silver"));
					health[rank] = child.GetIntAttribute("health");
					progress.Set(rank, child.GetFloatAttribute("progress"));
				}
			}
			// The type attribute must be an exact LocationType member name, or Enum.Parse throws.
			return new Location(node.GetIntAttribute("id"), node.GetStringAttribute("name"), node.GetStringAttribute("scene"),
				(LocationType)System.Enum.Parse(typeof(LocationType), node.GetStringAttribute("type")), links, reward, health, unlock, progress);
		}
	}

	public class LocationReward
	{
		/// <summary>
		/// Exp and silver are always set together by Set, so a rank present in one dictionary is
		/// present in the other.
		/// </summary>
		private Dictionary<LocationRank, int> exp = new Dictionary<LocationRank, int>();
		private Dictionary<LocationRank, int> silver = new Dictionary<LocationRank, int>();

		public void Set(LocationRank rank, int e, int s)
		{
			exp[rank] = e;
			silver[rank] = s;
		}

		public int GetExp(LocationRank rank)
		{
			int e;
			return exp.TryGetValue(rank, out e) ? e : 0;
		}

		public int GetSilver(LocationRank rank)
		{
			int s;
			return silver.TryGetValue(rank, out s) ? s : 0;
		}
	}

	public class LocationUnlockInfo
	{
		private int price;
		private MoneyType moneyType;
		private int minLevel;

		public LocationUnlockInfo(int price, MoneyType moneyType, int minLevel)
		{
			this.price = price;
			this.moneyType = moneyType;
			this.minLevel = minLevel;
		}

		public int GetPrice() { return price; }

		public MoneyType GetMoneyType() { return moneyType; }

		public int GetMinLevel() { return minLevel; }
	}

	// percent of the next rank that one finished search adds, per rank
	public class LocationProgress
	{
		/// <summary>
		/// Keyed by rank; Set replaces any previous value.
		/// </summary>
		private Dictionary<LocationRank, float> progress = new Dictionary<LocationRank, float>();

		public void Set(LocationRank rank, float p)
		{
			progress[rank] = p;
		}

		public float GetProgress(LocationRank rank)
		{
			float p;
			return progress.TryGetValue(rank, out p) ? p : 0f;
		}
	}
}
