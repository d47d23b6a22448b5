using System;
using Veltafen.DataResources;

namespace Veltafen
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary> Класс отображения банка с основными(приоритетными для покупки) товарами. </summary>
	public class NetBank : Bank, IPanel, IHudPanel<List<IBankProductData>>
	{
		/// <summary> Close button </summary>
		public UIButton closeButton;

		/// <summary> Вью для отображения доллара в банке. </summary>
		[SerializeField]
		private BankView[] dollarViews;

		/// <summary> Вью для отображения монет в банке. </summary>
		[SerializeField]
		private BankView[] coinViews;
		
		[SerializeField]
		private BankView[] offerViews;

		/// <summary> Палочки для акционных товаров. </summary>
		[SerializeField]
		private GameObject headStick;

		/// <summary>
		/// Инициализация окна банка. Инициализация текстовых полей и кнопок.
		/// </summary>
		public override void Init(List<IBankProductData> initData)
		{
			foreach (BankView dollarView in this.dollarViews)
			{
				dollarView.Init();	
			}

			foreach (BankView coinView in this.coinViews)
			{
				coinView.Init();
			}
			
			foreach (BankView offerView in this.offerViews)
			{
				offerView.Init();
			}

			this.dollarCount.Text = Game.GetPlayerStats().GetGold().ToString();
			this.silverCount.Text = Game.GetPlayerStats().GetSilver().ToString();

			this.closeButton.SetValueChangedDelegate(
				(btn) =>
					{
						this.Hide(null);
					});
		}

		/// <summary> Добавляем свой функционал(палочки, показ/убирание). </summary>
		protected override void ShowAddedModule()
		{
			if (Singleton<DiscountController>.GetSingleton(false).DiscountIsValid())
			{
				this.ShowSticks();
			}
			else
			{
				HideSticks();
			}
			
			if (Singleton<BankBonusController>.GetSingleton(false).BankBonusIsValid())
			{
				this.ShowBankBonusSigns();
			}
			else
			{
				HideBankBonusSigns();
			}
		}

		/// <summary>
		/// Очищение полей. Закрытие банка для загрузки ресурсов. 
		/// </summary>
		private void OnDestroy()
		{
			this.closeButton = null;
			this.dollarViews = null;
			this.offerViews = null;
			this.headStick = null;
			this.dark = null;

			PrefabsHolder.UnloadBankPrefab();
		}

		/// <summary> Показать палочки скидок. </summary>
		private void ShowSticks()
		{
		}

		/// <summary> Скрыть палочки скидок. </summary>
		private void HideSticks()
		{
		}

		/// <summary> Показать знак акционных покупок. </summary>
		private void ShowBankBonusSigns()
		{
		}

		/// <summary> Скрыть знак акционных покупок. </summary>
		private void HideBankBonusSigns()
		{
		}

		void IPanel.Show(Action completeAction)
		{
			this.Show(completeAction);
		}

		void IPanel.Hide(Action<object> completeAction)
		{
			this.Hide(completeAction);
		}
	}
}
