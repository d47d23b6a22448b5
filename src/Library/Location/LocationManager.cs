/*
 * Keeps the locations read from the locations file and finds them by id, type or scene. Each
 * lookup is a linear scan over the list in file order.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class LocationManager
	{
		private List<Location> locations;

		public LocationManager(List<Location> locations)
		{
			this.locations = locations;
		}

		public List<Location> GetLocations()
		{
			return locations;
		}

		public Location GetLocation(int id)
		{
			// Returns the first location with this id, or null when none has it.
			foreach (Location loc in locations)
			{
				if (loc.GetId() == id)
				{
					return loc;
				}
			}
			return null;
		}

		public List<Location> GetLocationsOfType(LocationType type)
		{
			List<Location> result = new List<Location>();
			foreach (Location loc in locations)
			{
				if (loc.GetLocationType() == type)
				{
					result.Add(loc);
				}
			}
			return result;
		}

		public LocationType GetLocationType(int id)
		{
			Location loc = GetLocation(id);
			// An unknown id gives LocationType.undefined rather than null.
			return loc != null ? loc.GetLocationType() : LocationType.undefined;
		}

		public string GetScene(int id)
		{
			Location loc = GetLocation(id);
			return loc != null ? loc.GetScene() : null;
		}

		// id of the location that the scene shows, -1 if none
		public int GetLocationId(string scene)
		{
			// Scene names are compared by exact string equality, and the first match wins.
			foreach (Location loc in locations)
			{
				if (loc.GetScene() == scene)
				{
					return loc.GetId();
				}
			}
			return -1;
		}

		public static LocationManager Read(XmlNode parent)
		{
			List<Location> locations = new List<Location>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				// Children with other names are ignored.
				if (node.Name == "location")
				{
					locations.Add(Location.Read(node));
				}
			}
			return new LocationManager(locations);
		}
	}
}
