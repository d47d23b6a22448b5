/*
 * A modal panel for giving one collection element to friends. Init stores the data and fills a
 * scroll list with container rows. Show registers the window and plays the entry transition over a
 * dark backdrop. Hide undoes this and then destroys the panel. Gift views read the stored data
 * through the singleton to check the count and send gifts.
 */
using System;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Network/Gift Friends Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class GiftFriendsPanel : Singleton<GiftFriendsPanel>, IPanel, IGameObject, IHudPanel<GiftFriendsPanel.InitData>
	{
		public class InitData
		{
			public List<UserData> Friends{get; set;}
			public ICollectionInfo Element{get; set;}
			public int ElementCount{get; set;}
		}

		[Serializable]
		public class Controls : BaseViewControls<InitData>
		{
			public GameObject listItemPrefab;
			public UIScrollList list;
			public UIButton closeButton;
			public SpriteBase itemIcon;
			public SpriteText itemName;

			public override void Init (InitData data, IGameObject parent)
			{
				base.Init (data, parent);

				// Each sub-list produced by Split(10) becomes one GiftFriendsContainer row.
				List<List<UserData>> list = data.Friends.Split(10);

				for(int i = 0; i < list.Count; ++i)
				{
					IUIListObject item = this.list.CreateItem(listItemPrefab);
					item.gameObject.GetComponent<GiftFriendsContainer>().Init(list[i]);
				}

				closeButton.EnableButton(OnClose);

				itemIcon.SetTex(data.Element.GetTexture());
				itemName.Text = data.Element.GetName();
			}

			public override void Reset ()
			{
				list.ClearList(true);
			}

			void OnClose (IUIObject btn)
			{
				// parent is the panel passed to Init, so this hides the panel it belongs to.
				parent.GetGameObject().GetComponent<GiftFriendsPanel>().Hide(null);
			}
		}

		public const string PANEL_NAME = "GIFT_FRIENDS_PANEL";

		public Controls controls;

		/// <summary>
		/// Kept so views can read Element and ElementCount after Init.
		/// </summary>
		InitData iData;

		DarkTextureManager dark = new DarkTextureManager();

		public InitData GetData ()
		{
			return iData;
		}

		public void Init (InitData initData)
		{
			iData = initData;

			controls.Init(iData, this);
		}

		public void Show (System.Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);

			// The backdrop is placed at the screen centre, one unit further along z than the
			// panel.
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				if(completeAction != null) completeAction();
			});

			if(SoundManager.GetSingleton(false))
			{
				SoundManager.GetSingleton(false).PlayPanelAppear();
			}

			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		public void Hide(Action<object> completeAction)
		{
			// Registered before StartTransition so the cleanup runs when the dismiss transition
			// ends. The object is destroyed, so the panel must be created again to be shown.
			GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				
				dark.Destroy();
				
				if(completeAction != null) completeAction(null);
				
				Destroy(gameObject);
			});

			if(SoundManager.GetSingleton(false))
			{
				SoundManager.GetSingleton(false).PlayPanelDisappear();
			}

			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}

		public void DecreaseElementCount ()
		{
			iData.ElementCount--;

			// Clamped at zero: a count of 0 becomes -1 and then 0 again.
			if(iData.ElementCount < 0)
			{
				iData.ElementCount = 0;
			}

			Debug.Log(iData.ElementCount);
		}
	}
}
