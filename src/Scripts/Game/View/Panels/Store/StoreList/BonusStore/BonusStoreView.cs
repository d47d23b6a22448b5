/*
 * One bonus store entry: Init keeps the element data as ViewData and fills the nested Controls,
 * which show name, description, price, item texture and money icon, and wire the buy button.
 * Pressing buy casts the parent back to a transaction holder and runs this view's
 * StoreBonusElementTransaction on the entry data. Any parent passed to Controls.Init must
 * therefore implement ITransactionHolder.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Store/Bonus Store View")]
	public class BonusStoreView : MonoBehaviour, IGameObject, ITransactionHolder<IStoreElementData>, IDataView<IStoreElementData>
	{
		[SerializeField]
		public Controls viewControls;
		
		[HideInInspector]
		public IStoreElementData ViewData {get; private set;}
		
		private ITransaction<IStoreElementData> transaction = new StoreBonusElementTransaction();
		
		public UIButton GetBuyButton()
		{
			return viewControls.GetBuyButton();
		}
		
		public void Init (IStoreElementData data)
		{
			ViewData = data;
			viewControls.Init(data, this);
		}		
		
		public void ResetView()
		{
			viewControls.Reset ();
		}
		
		public GameObject GetGameObject()
		{
			return gameObject;
		} 
		
		public ITransaction<IStoreElementData> GetTransaction()
		{
			return transaction;
		}
		
		[Serializable]
		public class Controls : StoreViewControls<IStoreElementData>
		{
			public bool IsBuyButtonActive()
			{
				return buyButton.gameObject.active;
			}
			
			public UIButton GetBuyButton()
			{
				return buyButton;
			}
			
			public override void Init (IStoreElementData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;
				
				nameText.Text = data.GetName();
				descriptionText.Text = data.GetDescription();
				priceText.Text = data.GetPrice().ToString();
				
				viewSprite.SetTexture(data.GetTexture());
				// The rect (0, 0, 1, 1) maps the whole texture onto the sprite.
				viewSprite.SetUVs(new Rect(0, 0, 1, 1));
				
				// Any money type other than gold gets the silver icon.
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
				
				// The button and its children are activated here, so the entry shows a buy button
				// after every Init.
				buyButton.gameObject.SetActiveRecursively(true);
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
