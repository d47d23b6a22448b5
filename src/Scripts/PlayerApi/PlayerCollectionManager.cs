/*
 * Tracks how many of each collection and each collection element the player holds, as two
 * id-to-count lists in which a count of zero means not held. PlayerCollectionManager keeps a
 * separate AddableManager for each kind. Every add or remove goes through that manager and then
 * posts MessageSender notifications with the resulting total. Both lists become id-count pairs for
 * saving under one key, and Load rebuilds both managers from those pairs. Element and collection
 * entries fetch their resource data lazily, the first time it is asked for.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen {
public class PlayerCollectionElement : IAddable {
		string id;
		int count;
		CollectionElementData elementData;
		
		public PlayerCollectionElement(string id, int count)
		{
			this.id = id;
			this.count = count;
		}
		
		public string GetId() {
			return this.id;
		}
		
		public int GetCount() {
			return this.count;
		}

		/// <summary>
		/// Looks the data up on first call and caches it; a null result is not cached, so the
		/// lookup repeats on later calls until it returns something.
		/// </summary>
		public CollectionElementData GetData()
		{
			if (this.elementData == null) {
				elementData = Res.GetCollectionDataManager().GetCollectionElementData(id);
			}
			return elementData;
		}
		
		public void Add(int count) {
			this.count += count;
		}
		
		/// <summary>
		/// Clamps at zero: removing 5 from a count of 3 leaves 0, not -2, and that zero is what
		/// lets AddableManager drop the entry.
		/// </summary>
		public void Remove(int count) {
			this.count -= count;
			if (this.count < 0) {
				this.count = 0;
			}
		}
	}
	
	/// <summary>
	/// Same counting, clamping and lazy data lookup as PlayerCollectionElement, but for a whole
	/// collection.
	/// </summary>
	public class PlayerCollection : IAddable {
		string id;
		int count;
		CollectionData data;
		
		public PlayerCollection(string id, int count) {
			this.id = id;
			this.count = count;
		}
		
		public string GetId() {
			return this.id;
		}
		
		public int GetCount() {
			return this.count;
		}
		
		public CollectionData GetData() {
			if (data == null) {
				data = Res.GetCollectionDataManager().GetCollectionData(id);
			}
			return data;
		}
		
		public void Add(int count) {
			this.count += count;
		}
		
		public void Remove(int count) {
			this.count -= count;
			if (this.count < 0) {
				this.count = 0;
			}
		}
	}
	
	public class PlayerCollectionManager : ISaveableObject, ISaveable<PlayerCollectionManager.SaveInfo> {
	
		/// <summary>
		/// Chooses which concrete IAddable AddableManager creates for an id it has not seen before.
		/// </summary>
		public enum ManagerType {Collection, CollectionElement}
	
		public class SaveInfo {
			public List<IdCountPair> elements;
			public List<IdCountPair> collections;
		}
			
		/// <summary>
		/// Unsorted list that holds at most one entry per id when filled through Add; every lookup
		/// scans it linearly.
		/// </summary>
		public class AddableManager {
			List<IAddable> elements;
			ManagerType managerType;
			
			public AddableManager(ManagerType type, List<IAddable> pElements) {
				managerType = type;
				this.elements = pElements;
			}
			
			public AddableManager(ManagerType type) {
				managerType = type;
				this.elements = new List<IAddable>();
			}
			
			/// <summary>
			/// Replaces the list instead of emptying it, so a list obtained earlier from
			/// GetElements keeps its old contents.
			/// </summary>
			public void Clear() {
				elements = new List<IAddable>();
			}
			
			/// <summary>
			/// An existing entry absorbs the count; otherwise a new entry of the manager's type is
			/// appended. Example: adding 2 and then 3 for the same id gives one entry with count 5.
			/// A new id added with count 0 still gets an entry, but HasElement reports false for
			/// it.
			/// </summary>
			public void Add(string id, int count) {
				bool contain = false;
				foreach (IAddable element in elements) {
					if (element.GetId() == id) {
						contain = true;
						element.Add(count);
						break;
					}
				}
				
				if (!contain) {
					if (managerType == ManagerType.CollectionElement) {
						elements.Add(new PlayerCollectionElement(id, count));
					}
					if (managerType == ManagerType.Collection) {
						elements.Add(new PlayerCollection(id, count));
					}
				}
			}
			
			/// <summary>
			/// Lowers every entry with this id and drops those that reach zero. Removal waits for a
			/// second loop because a List cannot change while it is being enumerated. An id that is
			/// not present is ignored.
			/// </summary>
			public void Remove(string id, int count) {
				List<IAddable> removableElements = new List<IAddable>();
				foreach (IAddable element in elements) {
					if (element.GetId() == id) {
						element.Remove(count);
						if (element.GetCount() == 0) {
							removableElements.Add(element);
						}
					}
				}
			
				foreach (IAddable element in removableElements) {
					elements.Remove(element);
				}
			}

			
			/// <summary>
			/// Requires a positive count, not just a matching entry.
			/// </summary>
			public bool HasElement(string id) {
				foreach (IAddable element in elements) {
					if (element.GetId() == id && element.GetCount() > 0) {
						return true;
					}
				}
				return false;
			}
			
			/// <summary>
			/// Returns the first matching entry's count, or 0 for an unknown id.
			/// </summary>
			public int GetCount(string id) {
				foreach (IAddable element in elements) {
					if (element.GetId() == id) {
						return element.GetCount();
					}
				}
				return 0;
			}
			
			/// <summary>
			/// Returns the live list, not a copy.
			/// </summary>
			public List<IAddable> GetElements() {
				return this.elements;
			}
		}
		
		
		AddableManager collectionElementsManager;
		AddableManager collectionManager;
		
		
		public PlayerCollectionManager() {
			collectionElementsManager = new AddableManager(ManagerType.CollectionElement);
			collectionManager = new AddableManager(ManagerType.Collection);
		}
		
		public void Clear()
		{
			collectionElementsManager.Clear();
			collectionManager.Clear();
		}
		
		/// <summary>
		/// Posts the new total and then the amount just added: holding 2 and adding 3 sends 5, then
		/// 3.
		/// </summary>
		public void AddCollectionElement(string id, int count) {
			collectionElementsManager.Add(id, count);
			MessageSender.SendPlayerCollectionElementChangedCountMessage(id, collectionElementsManager.GetCount(id));
			MessageSender.SendPlayerCollectionElementAddedMessage(id, count);
		}
		
		public void AddCollection(string id, int count) {
			collectionManager.Add(id, count);
			MessageSender.SendPlayerCollectionChangedCountMessage(id, collectionManager.GetCount(id));
		}
		
		/// <summary>
		/// Removal sends only the changed-count message; an id that was dropped reports 0.
		/// </summary>
		public void RemoveCollectionElement(string id, int count) {
			collectionElementsManager.Remove(id, count);
			MessageSender.SendPlayerCollectionElementChangedCountMessage(id, collectionElementsManager.GetCount(id));
		}
		
		public void RemoveCollection(string id, int count) {
			collectionManager.Remove(id, count);
			MessageSender.SendPlayerCollectionChangedCountMessage(id, collectionManager.GetCount(id));
		}
		
		public bool HasCollectionElement(string id) {
			return collectionElementsManager.HasElement(id);
		}
		
		public bool HasCollection(string id) {
			return collectionManager.HasElement(id);
		}
		
		public int GetCollectionElementsCount(string id) {
			return collectionElementsManager.GetCount(id);
		}
		
		public int GetCollectionsCount(string id) {
			return collectionManager.GetCount(id);
		}
		
		/// <summary>
		/// True only when every element listed in the collection data is held with a positive
		/// count; a collection with no listed elements yields true. The id must resolve to
		/// collection data, because the result is dereferenced without a check.
		/// </summary>
		public bool HasAllElementsForCollection(string id) {
			CollectionData data = Res.GetCollectionDataManager().GetCollectionData(id);
			bool res = true;
			foreach (CollectionElementData element in data.GetCollectionElementDatas()) {
				if (!HasCollectionElement(element.GetId())) {
					res = false;
					break;
				}
			}
			return res;
		}
		
		/// <summary>
		/// Snapshots both lists as id-count pairs, each in its list's order.
		/// </summary>
		public PlayerCollectionManager.SaveInfo GetSaveable() {
			List<IdCountPair> elements  = new List<IdCountPair>();
			foreach (IAddable element in collectionElementsManager.GetElements()) {
				elements.Add(new IdCountPair() {
					id = element.GetId(),
					count = element.GetCount()
				});
			}
			
			List<IdCountPair> collections  = new List<IdCountPair>();
			foreach (IAddable element in collectionManager.GetElements()) {
				collections.Add(new IdCountPair() {
					id = element.GetId(),
					count = element.GetCount()
				});
			}
			
			
			SaveInfo saveable = new SaveInfo(){
				collections = collections,
				elements = elements
			};
			
			return saveable;
		}
		
		/// <summary>
		/// Constant key returned for this object, which Save and Load both hand to SaveManager.
		/// </summary>
		public string GetSaveKey() {
			return "COLLECTIONS";
		}
		
		public void Save() {
			SaveManager.Save<PlayerCollectionManager.SaveInfo>(this);
		}
		
		/// <summary>
		/// When nothing is saved, the current lists stay as they are. Otherwise both managers are
		/// replaced by ones built from the saved pairs, and no count messages are sent.
		/// </summary>
		public void Load() {
			PlayerCollectionManager.SaveInfo info = SaveManager.Load<PlayerCollectionManager.SaveInfo>(this);
			if (info != null) {
				List<IAddable> collections = new List<IAddable>();
				foreach (IdCountPair pair in info.collections) {
					collections.Add(new PlayerCollection(pair.id, pair.count));
				}
				
				List<IAddable> elements = new List<IAddable>();
				foreach (IdCountPair pair in info.elements) {
					elements.Add(new PlayerCollectionElement(pair.id, pair.count));
				}
				
				collectionManager = new AddableManager(ManagerType.Collection, collections);
				collectionElementsManager = new AddableManager(ManagerType.CollectionElement, elements);
			}
		}
	}
}
