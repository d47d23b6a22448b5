/*
 * Shows an item picture as a panel. Create instantiates the prefab through ObjectUtils, calls Init
 * and then Show. Init puts the texture from Data on the sprite and wires the close button. Closing
 * hides the panel and passes Data.CloseAction to Hide, which is how the story's dialog chains move
 * on to their next step.
 */
using UnityEngine;
using Veltafen;
using System;

namespace Veltafen
{
	[AddComponentMenu("MS/Item Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class MSItemPanel : BasePanel<MSItemPanel.Data>
	{
		public class Data
		{
			public Texture2D Tex { get; set; }

			public Action<object> CloseAction { get; set; }

		}

		[SerializeField]
		private SpriteBase texSprite = null;

		[SerializeField]
		private UIButton closeButton = null;

		public override string GetPanelName()
		{
			return "MS_ITEM_PANEL";
		}

		public override void Init(MSItemPanel.Data initData)
		{
			base.Init(initData);

			texSprite.SetTex(GetPanelData().Tex);
			closeButton.SetValueChangedDelegate(delegate(IUIObject b)
			{
				Hide(GetPanelData().CloseAction);
			});
		}

		public static void Create(MSItemPanel.Data d)
		{
			GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetMSItemPanelPrefab(), 0, 120, -60) as GameObject;
			go.GetComponent<MSItemPanel>().Init(d);
			go.GetComponent<MSItemPanel>().Show(null);

		}
	}
}
