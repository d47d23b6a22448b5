/*
 * One ingredient store entry. Init passes the element data and this view to the nested Controls,
 * which show name, description, price, item texture and a gold or silver money icon. Controls also
 * set the buy button to run this view's StoreIngredientsElementTransaction on that data. Reset and
 * ResetView both clear the controls through the base Reset.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class IngredientStoreView : MonoBehaviour, IGameObject, ITransactionHolder<IStoreElementData>, IDataView<IStoreElementData>
	{
		[SerializeField]
		public Controls viewControls;
		
		/// <summary>
		/// Each view owns its own transaction instance, which the buy delegate reaches through
		/// GetTransaction on the parent.
		/// </summary>
		private ITransaction<IStoreElementData> transaction = new StoreIngredientsElementTransaction();

		public ITransaction<IStoreElementData> GetTransaction()
		{
			return transaction;
		}
		
		public void Init (IStoreElementData data)
		{
			viewControls.Init(data, this);
		}
		
		public void Reset ()
		{
			viewControls.Reset ();
		}
		
		public GameObject GetGameObject()
		{
			return gameObject;
		} 
		
		public void ResetView()
		{
			viewControls.Reset ();
		}
		
		[Serializable]
		public class Controls : StoreViewControls<IStoreElementData>
		{
			public override void Init (IStoreElementData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;
				
				nameText.Text = data.GetName();
				descriptionText.Text = data.GetDescription();
				priceText.Text = data.GetPrice().ToString();				
				
				viewSprite.SetTexture(data.GetTexture());
				viewSprite.SetUVs(new Rect(0, 0, 1, 1));
				
				if(data.GetMoneyType() == MoneyType.gold)
				{
					moneySprite.SetTexture(TexturesHolder.GetGoldTexture());
					moneySprite.SetUVs(new Rect(0, 0, 1, 1));
				}
				else
				{
					moneySprite.SetTexture(TexturesHolder.GetSilverTexture());
					moneySprite.SetUVs(new Rect(0, 0, 1, 1));
				}
			
				// The delegate captures this call's data and parent; unlike the bonus view, the
				// button's active state is left unchanged.
				buyButton.SetValueChangedDelegate(
					delegate(IUIObject btn)
					{
						((ITransactionHolder<IStoreElementData>) parent).GetTransaction().Transaction(data);
					}
				);
			}
			
			public override void Reset ()
			{
				base.Reset ();
			}
		}
	}
}
