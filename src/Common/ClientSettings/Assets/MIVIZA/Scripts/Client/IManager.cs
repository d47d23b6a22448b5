using System;
using UnityEngine;

namespace MIVIZA.Client
{
	/// <summary>
	/// Менеджер клиента: синхронизирует показ рекламы и промо между модулями
	/// </summary>
	public abstract class IManager : MonoBehaviour
	{
		protected Action updateCallback;
		protected bool isInitManager;

		public abstract void Init(Action callbackInit);
	}
}
