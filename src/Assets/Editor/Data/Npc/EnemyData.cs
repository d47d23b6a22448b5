/*
 * describes one enemy type read from an <enemy> node: localized name and text, weapon id, strength
 * tag, spawn chance, minimum player level, the locations it can appear in and, per room and game
 * mode, where it stands. Textures and prefabs load only when their getters run and are kept in
 * fields, and GetGamePrefab and GetPosition both go through the same <place> lookup, so they agree
 * on which rooms hold the enemy.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Veltafen.DataResources
{
	public class EnemyData
	{
		private string id;
		private string nameId;
		private string textId;
		private string weaponId;
		private int tag;
		private float prob;
		private int minPlayerLevel;
		/// <summary>
		/// location ids from the comma-separated locations attribute, in attribute order
		/// </summary>
		private List<int> locations;

		private string infoTexturePath;
		private string roomNameTexturePath;
		private string listIconPath;
		private string planIconPath;
		private string gamePrefabPath;
		/// <summary>
		/// places per room and game mode, searched by GetPlace in XML order
		/// </summary>
		private List<EnemyPlace> places;

		private Texture2D infoTexture;
		private Texture2D roomNameTexture;
		private GameObject listIcon;
		private GameObject planIcon;
		/// <summary>
		/// one prefab object for every room; only the position differs per place
		/// </summary>
		private GameObject gamePrefab;

		public EnemyData(string id, string nameId, string textId, string weaponId, int tag, float prob, int minPlayerLevel,
			List<int> locations, string infoTexturePath, string roomNameTexturePath, string listIconPath, string planIconPath,
			string gamePrefabPath, List<EnemyPlace> places)
		{
			this.id = id;
			this.nameId = nameId;
			this.textId = textId;
			this.weaponId = weaponId;
			this.tag = tag;
			this.prob = prob;
			this.minPlayerLevel = minPlayerLevel;
			this.locations = locations;
			this.infoTexturePath = infoTexturePath;
			this.roomNameTexturePath = roomNameTexturePath;
			this.listIconPath = listIconPath;
			this.planIconPath = planIconPath;
			this.gamePrefabPath = gamePrefabPath;
			this.places = places;
		}

		public string GetId() { return id; }

		public string GetName() { return Localization.GetText(nameId); }

		public string GetDbText() { return Localization.GetText(textId); }

		// the weapon that kills this enemy
		public string GetWeaponId() { return weaponId; }

		// the strength of the enemy's debuff (percent)
		public int GetTag() { return tag; }

		// chance (percent) to appear in one of its locations
		public float GetProb() { return prob; }

		public int GetMinPlayerLevel() { return minPlayerLevel; }

		public List<int> GetLocations() { return locations; }

		public Texture2D GetInfoTexture()
		{
			Utils.LoadTexture(ref infoTexture, infoTexturePath);
			return infoTexture;
		}

		public Texture2D GetRoomNameTexture()
		{
			Utils.LoadTexture(ref roomNameTexture, roomNameTexturePath);
			return roomNameTexture;
		}

		public GameObject GetListIconPrefab()
		{
			Utils.LoadPrefab(ref listIcon, listIconPath);
			return listIcon;
		}

		public GameObject GetPlanIconPrefab()
		{
			Utils.LoadPrefab(ref planIcon, planIconPath);
			return planIcon;
		}

		// the enemy's object in a hallway; null where it has no place
		public GameObject GetGamePrefab(int roomId, GameMode mode)
		{
			// without a place for this room and mode the prefab is not even loaded
			if (GetPlace(roomId, mode) == null)
			{
				return null;
			}
			Utils.LoadPrefab(ref gamePrefab, gamePrefabPath);
			return gamePrefab;
		}

		public Vector3 GetPosition(int roomId, GameMode mode)
		{
			EnemyPlace place = GetPlace(roomId, mode);
			// a missing place gives Vector3.zero, which looks the same as a place at the origin; a
			// null from GetGamePrefab tells them apart
			return place != null ? place.position : Vector3.zero;
		}

		private EnemyPlace GetPlace(int roomId, GameMode mode)
		{
			foreach (EnemyPlace place in places)
			{
				// both room and mode must match; a repeated pair in the XML keeps the first
				if (place.roomId == roomId && place.mode == mode)
				{
					return place;
				}
			}
			return null;
		}

		public static EnemyData Read(XmlNode node)
		{
			List<int> locations = new List<int>();
			// RemoveEmptyEntries lets an empty attribute give no locations and drops doubled
			// commas, e.g. "3,,5" gives 3 and 5
			foreach (string s in node.GetStringAttribute("locations").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				locations.Add(int.Parse(s));
			}
			List<EnemyPlace> places = new List<EnemyPlace>();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == "place")
				{
					// mode names must match GameMode exactly, since Enum.Parse is case-sensitive
					// here, and x, y, z become the position
					places.Add(new EnemyPlace
					{
						roomId = child.GetIntAttribute("room"),
						mode = (GameMode)System.Enum.Parse(typeof(GameMode), child.GetStringAttribute("mode")),
						position = new Vector3(child.GetFloatAttribute("x"), child.GetFloatAttribute("y"), child.GetFloatAttribute("z"))
					});
				}
			}
			return new EnemyData(node.GetStringAttribute("id"), node.GetStringAttribute("name"), node.GetStringAttribute("text"),
				node.GetStringAttribute("weapon"), node.GetIntAttribute("tag"), node.GetFloatAttribute("prob"),
				node.GetIntAttribute("min_level"), locations, node.GetStringAttribute("info_texture"),
				node.GetStringAttribute("room_name_texture"), node.GetStringAttribute("list_icon"),
				node.GetStringAttribute("plan_icon"), node.GetStringAttribute("game_prefab"), places);
		}
	}

	public class EnemyPlace
	{
		public int roomId;
		public GameMode mode;
		public Vector3 position;
	}
}
