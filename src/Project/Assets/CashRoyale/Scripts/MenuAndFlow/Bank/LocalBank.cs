/*
 * Bank panel whose products are placed in serialized views. Init ignores its argument, runs Init
 * on every dollar, collection and offer view, shows the gold and silver balances and wires the
 * close button to Hide. The explicit IPanel members forward to Bank's Show and Hide.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;
namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	public class LocalBank : Bank, IPanel, IHudPanel<List<IBankProductData>>
	{
		public UIButton closeButton;
		
		[SerializeField]private BankView[] dollarViews;
		
		[SerializeField]private BankView[] collectionViews;
		
		[SerializeField]private BankView[] offerViews;
		
		public GameObject headStick;

		public override void Init (List<IBankProductData> initData)
		{
			foreach (BankView bv in dollarViews) {
				bv.Init ();
			}
			foreach (BankView bv2 in collectionViews) {
				bv2.Init ();
			}
			foreach (BankView bv3 in offerViews) {
				bv3.Init ();
			}
			dollarCount.Text = Game.GetPlayerStats ().GetGold ().ToString ();
			silverCount.Text = Game.GetPlayerStats ().GetSilver ().ToString ();
			closeButton.SetValueChangedDelegate ((IUIObject btn) => {
				Hide (null);
			});
		}

		protected override void ShowAddedModule ()
		{
		}

		/// <summary>
		/// Destroying the bank also unloads its prefab through PrefabsHolder.
		/// </summary>
		private void OnDestroy ()
		{
			closeButton = null;
			offerViews = null;
			PrefabsHolder.UnloadBankPrefab ();
		}

		/// <summary>
		/// Explicit implementations let IPanel callers reach Bank's non-virtual Show and Hide.
		/// </summary>
		void IPanel.Show (System.Action completeAction)
		{
			Show (completeAction);
		}

		void IPanel.Hide (System.Action<object> completeAction)
		{
			Hide (completeAction);
		}
	}
}
