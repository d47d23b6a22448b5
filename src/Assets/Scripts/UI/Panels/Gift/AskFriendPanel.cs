/*
 * Shows one item's icon and name. Ask posts a localized request naming the item, sent from the
 * player's id, to the wall of each friend in InitData, then hides the panel. Init passes the data
 * to Controls, which hooks up the two buttons; Reset unhooks them.
 */
using System;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
	// asks the player's friends for an item: a message on each friend's wall
	[AddComponentMenu("Network/Ask Friend Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class AskFriendPanel : BasePanel<AskFriendPanel.InitData>, IGameObject
	{
		public class InitData
		{
			public List<UserData> Friends{get; set;}
			public DifferentData Element{get; set;}
		}

		[Serializable]
		public class Controls : BaseViewControls<InitData>
		{
			public SpriteBase itemIcon;
			public SpriteText itemName;
			public UIButton askButton;
			public UIButton closeButton;

			public override void Init (InitData data, IGameObject parent)
			{
				base.Init (data, parent);

				// Element must be set in InitData before Init, since its texture and name are read
				// here.
				itemIcon.SetTex(data.Element.GetTexture());
				itemName.Text = data.Element.GetName();

				askButton.SetValueChangedDelegate(OnAsk);
				closeButton.SetValueChangedDelegate(OnClose);
			}

			public override void Reset ()
			{
				askButton.SetValueChangedDelegate(null);
				closeButton.SetValueChangedDelegate(null);
			}

			void OnAsk (IUIObject btn)
			{
				// Every %item% in the localized text becomes the item's name.
				string text = TextUtils.ReplaceVar(Localization.GetText("ask_friend_message"), "%item%", data.Element.GetName());

				// One wall message per friend; an empty friend list posts nothing but still closes
				// the panel.
				foreach(UserData friend in data.Friends)
				{
					NetworkSystem.Instance.AddWallMessage(friend.GetId(), Game.StorageManager.GetUserManager().GetPlayerId(), text);
				}

				OnClose(btn);
			}

			void OnClose (IUIObject btn)
			{
				// Reaches this panel through the parent passed to Init, so that parent must be the
				// AskFriendPanel's own object.
				parent.GetGameObject().GetComponent<AskFriendPanel>().Hide(null);
			}
		}

		public const string PANEL_NAME = "ASK_FRIEND_PANEL";

		public Controls controls;

		public override string GetPanelName ()
		{
			return PANEL_NAME;
		}

		public override void Init (InitData initData)
		{
			base.Init(initData);
			controls.Init(initData, this);
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}
	}
}
