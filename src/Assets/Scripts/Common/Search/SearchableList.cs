/*
 * Shows the texts of activated searchable elements in a fixed set of slots and keeps a found/total
 * counter. SearchableList.Init must run before any take or activate event: it builds a
 * SearchableSlotsManager over the serialized slots and subscribes to both handlers. An activation
 * fills the first empty slot with a text that flips in. A take clears the slot holding that
 * element id and refreshes the counter from the search processor. Each SearchableTextSlot owns its
 * text object and init data, and on clearing it flips the text back and then destroys it.
 */
using UnityEngine;
using System;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen {
	[Serializable]
	public class SearchableTextSlot {
		public Vector3 localPosition;
		
		public enum State {
			Empty,
			Filled
		}

		private SearchableListTextObject textObject;
        /// <summary>
        /// Starts Empty; CreateText sets Filled and DestroyText resets to Empty, so a slot can be
        /// reused any number of times.
        /// </summary>
        private SearchableTextSlot.State currentState = State.Empty;
        private ISearchableInitData initData;
		
		public State GetState () {
			return currentState;
		}
		
		public string GetTextId () {
			if (initData != null) {
				return initData.GetId();
			}
			return String.Empty;
		}
		
		public void DestroyText () {
			if (textObject) {
				// The game object is captured before the field is cleared, so the callback can
				// still destroy it after the back animation ends, while the slot is already free
				// for new text.
				GameObject objToDestroy = textObject.gameObject;
				textObject.Back(delegate {									
					UnityEngine.Object.Destroy(objToDestroy);					
				});						
				textObject = null;
				initData = null;
				currentState = State.Empty;		
			}
		}
		
		public void CreateText (string elementId) {
			
			// A filled slot ignores the call, so existing text is never replaced.
			if (currentState == State.Empty) {
				
				GameObject re = UnityEngine.Object.Instantiate(PrefabsHolder.GetSearchableSpriteTextPrefab() ) as GameObject;
				re.AddComponent<SearchableListTextObject>();			
				// Parenting under the list singleton makes localPosition relative to the list,
				// which matches GetGlobalSlotPosition and the gizmo positions.
				re.transform.parent = Singleton<SearchableList>.GetSingleton().transform;	
				re.transform.localScale = Vector3.one;
				re.transform.localPosition = localPosition;
				re.GetComponent<SearchableListTextObject>().Forward();
				
				initData = Res.GetSearchDataManager().GetInitData(elementId);
				
				string text = TransformTextByEnemy(initData.GetText());
				
				re.GetComponent<SpriteText>().Text = text;				
								
				textObject = re.GetComponent<SearchableListTextObject>();

				currentState = State.Filled;
			}
		}

		private string TransformTextByEnemy(string source) {
			// When an enemy with this fixed id affects the current scene, the text is passed
			// through TextUtils.ShuffleString with argument 2; otherwise it is returned unchanged.
			string enemyId = "E0004";
			if (Singleton<EnemyManager>.GetSingleton().ExistEnemyWhichAffectOnLocation(enemyId, Singleton<SceneManager>.GetSingleton().GetSceneId())) {
				Debug.Log("Enemy with id: " + enemyId + " which affect on Location: " + Singleton<SceneManager>.GetSingleton().GetSceneId() + " founded");
				return TextUtils.ShuffleString(source, 2);
			}
			else {
				return source;
			}
		}
	}
	
	public class SearchableSlotsManager {
		private SearchableTextSlot[] slots;
		
		public SearchableSlotsManager (SearchableTextSlot[] slots) {
			this.slots = slots;
		}
		
		/// <summary>
		/// Returns the first empty slot in array order, or null when every slot is filled.
		/// </summary>
		public SearchableTextSlot FindEmptySlot () {
			foreach (SearchableTextSlot item in slots) {
				if (item.GetState() == SearchableTextSlot.State.Empty) {
					return item;
				}
			}
			return null;
		}
		
		public SearchableTextSlot FindSlot (string elementId) {
			foreach (SearchableTextSlot item in slots) {
				if (item.GetTextId() == elementId) {
					return item;
				}
			} 
			return null;
		}
		
		/// <summary>
		/// An id that no slot holds only logs an error.
		/// </summary>
		public void DeleteText (string elementId) {
			SearchableTextSlot slot = FindSlot (elementId);
			if (slot != null) {
				slot.DestroyText();
			}
			else {
				Debug.LogError("not founded slot with id: " + elementId);
			}
		}
		
		/// <summary>
		/// When every slot is filled, the activation is dropped without any message.
		/// </summary>
		public void CreateText (string elementId) {
			SearchableTextSlot emptySlot = FindEmptySlot ();
			if (emptySlot != null) {
				emptySlot.CreateText(elementId);
			}
		}
	}
	
	[RequireComponent(typeof(SearchableTakeHandler))]
	[RequireComponent(typeof(SearchableActivateHandler))]
	public class SearchableList : Singleton<SearchableList> {
		public SearchableTextSlot[] slots;
		
		private SearchableSlotsManager slotManager;
		
		[SerializeField] private SpriteText foundedNumberText;

		/// <summary>
		/// Must be called before take or activate events arrive, because OnTake and OnActivate use
		/// slotManager.
		/// </summary>
		public void Init() {
            slotManager = new SearchableSlotsManager(slots);
            GetComponent<SearchableTakeHandler>().RegisterAction(OnTake);
            GetComponent<SearchableActivateHandler>().RegisterAction(OnActivate);
			foundedNumberText.Text = GetFoundedNumberText(
				Singleton<SearchManager>.GetSingleton().GetProcessor().NumberFounded(),
				Singleton<SearchManager>.GetSingleton().GetProcessor().NumberTotal()
			);
		}

		/// <summary>
		/// For example, 3 found out of 10 gives "3/10".
		/// </summary>
		private string GetFoundedNumberText(int nFounded, int nTotal) {
			return nFounded.ToString() + "/" + nTotal.ToString();
		}	

		void OnEnable () {
			
		}
		
		void OnTake (string elementId) {
			slotManager.DeleteText(elementId);
			foundedNumberText.Text = GetFoundedNumberText(
				Singleton<SearchManager>.GetSingleton().GetProcessor().NumberFounded(),
				Singleton<SearchManager>.GetSingleton().GetProcessor().NumberTotal()
			);
		}
						
		void OnActivate (string elementId) {					
			slotManager.CreateText(elementId);
		}
		
		/// <summary>
		/// Converts the slot's local position to world space, or returns Vector3.zero when no slot
		/// holds the element.
		/// </summary>
		public Vector3 GetGlobalSlotPosition (string elementId) {
			SearchableTextSlot slot = slotManager.FindSlot(elementId);
			if (slot != null) {
				return transform.TransformPoint(slot.localPosition);
			}
			return Vector3.zero;			
		}

		/// <summary>
		/// Draws a green sphere of radius 6 at every slot position in the editor.
		/// </summary>
		void OnDrawGizmos () {
			Gizmos.color = Color.green;
			foreach (SearchableTextSlot slot in slots) {				
				Gizmos.DrawSphere(transform.TransformPoint(slot.localPosition), 6f);
			}
		}
		
		void OnDestroy () {
			PrefabsHolder.UnloadCenteredSpriteTextSz60Prefab();
		}
   }
}
