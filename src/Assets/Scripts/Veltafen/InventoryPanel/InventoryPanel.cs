/*
 * Generic paged scroll list for inventory tabs. Init splits the data into pages of NUMBER_VIEWS
 * items, creates one list item per page, and gives each item's container its slice and page index.
 * It then sets up the page indicator with the page count. When the list snaps to an item,
 * OnSnapped reads that container's page index and selects it in the page controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	public class InventoryPanel<T,U, W>:MonoBehaviour, IGameObject,
	IDataPanel<U> where T:IDataView<W>
	{
        protected const int NUMBER_VIEWS = 4;
		public UIScrollList list;
		public GameObject listItem;
		public Vector3 startPointPosition = new Vector3();
		
		List<W> dataList;
		
		protected bool initialized = false;
		
		protected PagePointController pageController = new PagePointController();
		/// <summary>
		/// Ceiling of item count over four: 8 items give 2 pages, 9 give 3.
		/// </summary>
		public int GetNumberPages()
		{
			if(dataList.Count%NUMBER_VIEWS == 0)
			{
				return dataList.Count/NUMBER_VIEWS;
			}
			return dataList.Count/NUMBER_VIEWS+1;
		}
		
		public virtual void OnEnable()
		{
		}
		void OnDrawGizmos()
		{
			Gizmos.color= Color.red;
			Gizmos.DrawSphere(transform.TransformPoint(startPointPosition),6);
		}
		
		public void Init(U data) 
		{
			// Clears previously created items so that a repeated Init does not append pages.
			this.ResetPanel();
			// The data object must be a List<W>; otherwise this cast throws.
			dataList = (List<W>)(object)data;
			
			List<W> []splitedList = new List<W>[GetNumberPages()];
			for(int i= 0; i< GetNumberPages(); ++i)
			{
				// Page i holds items i*4 to i*4+3; with 9 items, page 2 holds only the ninth item.
				List<W> items = dataList.Skip(i*NUMBER_VIEWS).ToList();
				splitedList[i] = items.Take(NUMBER_VIEWS).ToList();
			}
			
			for(int i = 0; i<GetNumberPages(); ++i)
			{
				IUIListObject item = list.CreateItem(listItem);
				BaseInventoryListItemContainer<W> container = (BaseInventoryListItemContainer<W>)item.gameObject.GetComponent(typeof(BaseInventoryListItemContainer<W>));
				container.Init(splitedList[i]);
				container.SetPage(i);
			}
			// Empty data still yields one empty page, so the list and the page controller always
			// have at least one item.
			if(GetNumberPages()==0)
			{
				IUIListObject item = list.CreateItem(listItem);
				BaseInventoryListItemContainer<W> container = (BaseInventoryListItemContainer<W>)item.gameObject.GetComponent(typeof(BaseInventoryListItemContainer<W>));
				container.Init(new List<W>());
				container.SetPage(0);
			}
			list.AddItemSnappedDelegate(OnSnapped);
			
			
			pageController.Init(this, startPointPosition, list.Count);
		}
		void OnSnapped(IUIListObject obj)
		{
			int pageNumber = ((BaseInventoryListItemContainer<W>)obj.gameObject.GetComponent(typeof(BaseInventoryListItemContainer<W>))).GetPage();
			// Ignores page indexes outside the current list range.
			if(pageNumber>=0 && pageNumber<list.Count)
			{
				pageController.SelectPage(pageNumber);
			}	
		}
		
		void OnDestroy()
		{
            listItem = null;
            list = null;
		}
        public void ResetPanel()
        {
            list.ClearList(true);
        }
		public GameObject GetGameObject()
		{
			return gameObject;
		}
	}
}
