/*
 * Abstract Unity component base for a store list container showing a list of W items; it stores a
 * page number that callers set and read.
 */
using System.Collections.Generic;

using UnityEngine;

using Veltafen.DataResources;

namespace Veltafen
{
	public abstract class BaseStoreListItemContainer<W> : MonoBehaviour, IGameObject, IDataView<List<W>>
	{		
		private int page;

		public abstract void Init(List<W> data);
		
		public abstract void ResetView();

		public int GetPage()
		{
			return page;
		}
		
		public void SetPage(int pg)
		{
			page = pg;
		}
		
		public GameObject GetGameObject()
		{
			return gameObject;
		} 
	}
}
