/*
 * Pops up a panel announcing that a collection element was received. It shows the elements of the
 * owning collection with the received one pulsing, the collection image, and a localised message
 * ending with the element's name. Create stacks each new panel at a lower z than any existing one,
 * rewrites its transitions to that depth, then initialises and shows it. After showing, a
 * coroutine waits one second and hides the panel, and hiding destroys the object, whose OnDestroy
 * unloads the prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using Veltafen.DataResources;

namespace Veltafen
{
	/**
	 * @brief Панель добавления элемента добавочной коллекции
	 */
	[AddComponentMenu("Game/Panels/AddedCollectionElementCollectionPanel/Panel")]
	public class AddCollectionElementPanel: MonoBehaviour, IPanel, IHudPanel<string>
	{
		public AddedCollectionElementPanelView[] elementViews;
		public AddedCollectionElementCollectionPanelView collectionView;
		public SpriteText panelText;

		public void Init(string elementId)
		{
			CollectionData collection = Game.GetCollectionResourceManager().GetCollectionWhichOwnedElement(elementId);
			CollectionElementData[] collectionElements = collection.GetCollectionElementDatas().ToArray();

			// Found by matching the id within the owning collection; its name ends the panel text.
			CollectionElementData element = null;

			for (int i = 0; i < collectionElements.Length; i++) {
				if (collectionElements[i].GetId() == elementId) {
					element = collectionElements[i];
					break;
				}
			}

			// Indexes the collection by view position, so the collection needs at least as many
			// elements as there are views. Only the element with the matching id is marked
			// received.
			for (int i = 0; i < elementViews.Length; ++i) {
				if (collectionElements[i].GetId() == elementId) {
					AddedCollectionElementPanelView.Data data = new AddedCollectionElementPanelView.Data {
						Element = collectionElements[i],
						IsReceived = true,
					};
					elementViews[i].Init(data);
				} else {
					AddedCollectionElementPanelView.Data data = new AddedCollectionElementPanelView.Data {
						Element = collectionElements[i],
						IsReceived = false
					};
					elementViews[i].Init(data);
				}
			}

			AddedCollectionElementCollectionPanelView.Data d = new AddedCollectionElementCollectionPanelView.Data {
				Collection = collection
			};
			collectionView.Init(d);

			panelText.Text = DataResources.Localization.GetText("added_collection_element_panel_text") + " " + element.GetName();
		}

		public void Show(Action completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction();
				}
				// Started after the show transition ends, so the one-second wait counts from when
				// the panel is fully shown.
				StartCoroutine(CorHide());
			});
			if (Singleton<SoundManager>.GetSingleton()) {
				Singleton<SoundManager>.GetSingleton().PlayWindowAppear();
			}
			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if (completeAction != null) {
					completeAction(null);
				}
				// Destroying here triggers OnDestroy, which unloads the prefab.
				Destroy(gameObject);
			});
			if (Singleton<SoundManager>.GetSingleton()) {
				Singleton<SoundManager>.GetSingleton().PlayWindowDisappear();
			}
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		void OnDestroy()
		{
			elementViews = null;
			collectionView = null;
			panelText = null;
			PrefabsHolder.UnloadAddedCollectionElementPanelPrefab();
		}

		private IEnumerator CorHide()
		{
			yield return new WaitForSeconds(1f);
			Hide(null);
		}

		public static void Create(string elementId)
		{
			GameObject obj = (GameObject)Instantiate(PrefabsHolder.GetAddedCollectionElementPanelPrefab(), new Vector3(5000, 5000, -28), Quaternion.identity);
			// Starts at -29, takes the lowest z of any open panel, then steps one lower. Example:
			// with none open the panel gets -30, and with one at -30 it gets -31. The new object
			// at -28 never lowers the value.
			float pos = -29;
			AddCollectionElementPanel[] panels = SceneUtils.FindObjectsOfType<AddCollectionElementPanel>();
			for (int i = 0; i < panels.Length; i++) {
				if (panels[i].transform.position.z < pos) {
					pos = panels[i].transform.position.z;
				}
			}
			pos--;

			EZTransition bringForward = obj.GetComponent<UIPanel>().GetTransition(UIPanelManager.SHOW_MODE.BringInForward);
			EZTransition dismissForward = obj.GetComponent<UIPanel>().GetTransition(UIPanelManager.SHOW_MODE.DismissForward);
			// Only the z of each animation vector is replaced, keeping x and y, so both
			// transitions run at the chosen depth. The dismiss transition is indexed with the show
			// transition's count, so it needs at least as many parameters.
			for (int i = 0; i < bringForward.animParams.Length; i++) {
				Vector3 v = bringForward.animParams[i].vec;
				bringForward.animParams[i].vec = new Vector3(v.x, v.y, pos);
				v = bringForward.animParams[i].vec2;
				bringForward.animParams[i].vec2 = new Vector3(v.x, v.y, pos);
				v = dismissForward.animParams[i].vec;
				dismissForward.animParams[i].vec = new Vector3(v.x, v.y, pos);
				v = dismissForward.animParams[i].vec2;
				dismissForward.animParams[i].vec2 = new Vector3(v.x, v.y, pos);
			}

			obj.GetComponent<AddCollectionElementPanel>().Init(elementId);
			obj.GetComponent<AddCollectionElementPanel>().Show(null);
		}
	}

	[AddComponentMenu("Game/Panels/AddedCollectionElementCollectionPanel/Collection View")]
	public class AddedCollectionElementCollectionPanelView : MonoBehaviour, IGameObject, IDataView<AddedCollectionElementCollectionPanelView.Data> {
		public class Data {
			public CollectionData Collection {
				get;
				set;
			}
		}

		[SerializeField]
		SpriteBase view;

		public void Init(Data data) {
			view.SetTex(data.Collection.GetTexture());
			// Collections the player lacks are drawn greyed at half alpha.
			if (!Game.GetPlayerCollectionManager().HasCollection(data.Collection.GetId())) {
				view.SetColor(new Color(0.59f, 0.59f, 0.59f, 0.5f));
			}
		}

		public void ResetView() {
		}

		public GameObject GetGameObject() {
			return gameObject;
		}
	}

	[AddComponentMenu("Game/Panels/AddedCollectionElementCollectionPanel/Collection Element View")]
	public class AddedCollectionElementPanelView : MonoBehaviour, IGameObject, IDataView<AddedCollectionElementPanelView.Data> {
		public class Data {
			public CollectionElementData Element {
				get;
				set;
			}

			public bool IsReceived {
				get;
				set;
			}
		}

		[SerializeField]
		SpriteBase view;

		public void Init(Data data) {
			view.SetTex(data.Element.GetTexture());
			if (data.IsReceived) {
				// The received element starts at 0.7 scale and pulses between 0.7 and 1.2; other
				// elements the player lacks are greyed at half alpha.
				view.transform.localScale = Vector3.one * 0.7f;
				view.gameObject.AddComponent<LoopPulse>().Animate(Vector3.one * 0.7f, Vector3.one * 1.2f, 0.4f);
			}
			else if (!Game.GetPlayerCollectionManager().HasCollectionElement(data.Element.GetId())) {
				view.SetColor(new Color(0.59f, 0.59f, 0.59f, 0.5f));
			}
		}

		public void ResetView() {
		}

		public GameObject GetGameObject() {
			return gameObject;
		}
	}
}
