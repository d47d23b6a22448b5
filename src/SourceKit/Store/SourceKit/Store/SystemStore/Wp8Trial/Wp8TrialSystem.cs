using System;
using UnityEngine;
using UnityEngine.Events;

namespace MIVIZA.Store
{
	/// <summary>
	/// Пробная версия магазина Windows Phone: лицензия остается пробной, покупка полной версии отвечает "не оплачено"
	/// </summary>
	public class Wp8TrialSystem : StoreSystem, ITrialSystem
	{
		public bool IsTrial { get; private set; }

		public override void Init(UnityAction<bool> callback)
		{
			IsTrial = true;
			callback(true);
		}

		public void buyFull(Action<bool> successCallback)
		{
			Debug.Log("Wp8 Trial: full version not paid");
			successCallback(!IsTrial);
		}

		public override void buyProduct(StoreItem item, Action<PurchareCall> callback)
		{
			callback(new PurchareCall(item, STATUS_TRANZ.FAIL));
		}
	}
}
