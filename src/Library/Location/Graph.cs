/*
 * Stores a directed graph as a node array plus, for each node id, a list of successor nodes, and
 * finds paths with the fewest hops by breadth-first search. Graph.GetPath creates a BFSSearch that
 * reads successors through GetLinksFor and records each node's parent as it is discovered. It then
 * walks the parents back from the target and reverses the walk. The search arrays start with 51
 * slots and grow to fit larger ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Veltafen.Graphs {
	public class Node<T> {
        public Node(int id, T data) {
			this.Id = id;
			this.Data = data;
		}

		public T Data { get; set; }
		public int Id { get; set; }
	}

	public class Link {
		public Link(int from, int to) {
			From = from;
			To = to;
		}
		
		public int From { get; set; }
		public int To { get; set; }
		
	}

	public class Graph<T> {
		private Node<T>[] nodes;
		private Dictionary<int, List<Node<T>>> linkedNodes = 
			new Dictionary<int, List<Node<T>>>();

		public Graph (Node<T>[] graphNodes) {
			this.nodes = graphNodes;

			for (int i = 0; i < graphNodes.Length; i++) {
				// Ids must be unique, because Dictionary.Add throws on a repeated key.
				linkedNodes.Add(graphNodes[i].Id, new List<Node<T>>());
			}
		}

		public void AddLink(Link lnk) {
			AddLink(lnk.From, lnk.To);
		}

		public void AddLink(int from, int to) {
			Node<T> fromNode = GetNode(from);
			Node<T> toNode = GetNode(to);
			// Links are one-way. Both ids must belong to constructor nodes, since GetNode returns
			// null for an unknown id and this line would then throw.
			this.linkedNodes[fromNode.Id].Add(toNode);
		}

		private Node<T> GetNode(int id) {
			foreach (var node in nodes) {
				if (node.Id == id)
					return node;
			}
			return null;
		}

		public int GetNodesCount() {
			return this.nodes.Length;
		}

		public List<Node<T>> GetLinksFor(int index) {
			// The argument is a node id, not an array position.
			return this.linkedNodes[index];
		}

		public List<int> GetPath(int from, int to) {
			BFSSearch<T> searcher = new BFSSearch<T>(this);
			return searcher.GetPath(from, to);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (var kvp in linkedNodes) {
				sb.Append(kvp.Key.ToString() + " : ");
				foreach (Node<T> nd in kvp.Value) {
					sb.Append(nd.Id.ToString() + " , ");
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}
	}

	public class BFSSearch<T> {
		public BFSSearch(Graph<T> g) {
			graph = g;
			Init();
		}

		void Init() {
			processed = new bool[VMAX + 1];
			discovered = new bool[VMAX + 1];
			parent = new int[VMAX + 1];

			for (int i = 0; i < parent.Length; i++) {
				processed[i] = discovered[i] = false;
				parent[i] = -1;
			}
		}

		void bfs(int start) {
			Queue<int> queuedObjects = new Queue<int>();
			int v = 0; // for dequeue
			int y = 0; // for id of linked object
			List<Node<T>> linkedNodes = null;

			EnsureSize(start);
			queuedObjects.Enqueue(start);
			discovered[start] = true;
			while (queuedObjects.Count != 0) {
				v = queuedObjects.Dequeue ();
				processed [v] = true;
				linkedNodes = graph.GetLinksFor(v);
				foreach (var nd in linkedNodes) {
					y = nd.Id;
					EnsureSize(y);
					if (!discovered [y]) {
						queuedObjects.Enqueue (y);
						discovered [y] = true;
						parent [y] = v;
					}
				}
			}
		}

		public List<int> GetPath (int start, int end) {
			// Init resets the search state, so one searcher can answer several queries.
			Init();
			bfs(start);
			Stack<int> pathStack = new Stack<int>();
			EnsureSize(end);
			int v = end;
			// The start keeps parent -1, which ends the walk. With links 1→2 and 2→3, GetPath(1,3)
			// pushes 3, 2, 1 and pops them as [1,2,3]. An unreachable end returns just [end].
			while (v != -1)
			{
				pathStack.Push(v);
				v = parent[v];
			}
			List<int> result = new List<int>();
			while (pathStack.Count > 0)
				result.Add (pathStack.Pop());
			return result;
		}

		private void EnsureSize(int id) {
			if (id < parent.Length)
				return;
			int oldLen = parent.Length;
			// With 51 slots, id 60 gives max(61,102) = 102, and id 200 gives 201.
			int newLen = Math.Max(id + 1, oldLen * 2);
			Array.Resize(ref processed, newLen);
			Array.Resize(ref discovered, newLen);
			Array.Resize(ref parent, newLen);
			// New slots get -1 so that they read as having no parent.
			for (int i = oldLen; i < newLen; i++)
				parent[i] = -1;
		}

		private const int VMAX = 50;
		private Graph<T> graph;
		private bool[] processed;
		private bool[] discovered;
		private int[] parent;
	}
}
