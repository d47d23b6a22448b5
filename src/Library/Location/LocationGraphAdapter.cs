/*
 * Builds a graph of locations: first one node per location keyed by its id, then a link from each
 * location to every id it lists as linked. All nodes exist before any link is added, so a location
 * may link to one later in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Graphs {
	public class LocationGraphAdapter : IAdapter<Graph<Location>> {
		private Graph<Location> locationsGraph;

		public LocationGraphAdapter(List<Location> locations) {
			Node<Location>[] nodes = new Node<Location>[locations.Count];
			for (int i = 0; i < locations.Count; i++) {
				nodes[i] = new Node<Location>(locations[i].GetId (), locations[i]);
			}

			locationsGraph = new Graph<Location>(nodes);
			foreach (Location l in locations) {
				foreach (int id in l.GetLinkedLocations()) {
					locationsGraph.AddLink(new Link(l.GetId(), id));
				}
			}
	    }
	
		public Graph<Location> GetObject() {
			return locationsGraph;
		}
	}
}
