/*
 * Shows a player-thought panel. Create instantiates the prefab through ObjectUtils, calls Init
 * with the data and then shows it. Init fills in the text and wires the close button. Closing
 * hides the panel and passes Data.CloseAction to Hide, which lets a quest move on to its next
 * dialog step.
 */
using UnityEngine;
using Veltafen;
using System;

namespace Veltafen
{
	[AddComponentMenu("MS/Player Mind Panel")]
	public class MSPlayerMindPanel : BasePanel<MSPlayerMindPanel.Data>
	{
		public class Data
		{
			public string Text { get; set; }

			public Action<object> CloseAction { get; set; }
		}


		[SerializeField]
		private UIListItemContainer textContainer = null;

		[SerializeField]
		private UIButton closeButton = null;

		public override string GetPanelName()
		{
			return "MS_PLAYER_MIND_PANEL";
		}

		public override void Init(MSPlayerMindPanel.Data initData)
		{
			base.Init(initData);

			textContainer.Text = GetPanelData().Text;

			closeButton.SetValueChangedDelegate(delegate(IUIObject b)
			{
				Hide(GetPanelData().CloseAction);
			});
		}

		public static void Create(MSPlayerMindPanel.Data d)
		{
			GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetMSPlayerMindPanelPrefab(), 0, 208, -30) as GameObject;
			go.GetComponent<MSPlayerMindPanel>().Init(d);
			go.GetComponent<MSPlayerMindPanel>().Show(null);
		}
	}
}
