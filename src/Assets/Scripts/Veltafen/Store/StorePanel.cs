/*
 * Shows a list of store items as scroll-list pages of four, with one container item per page. It
 * keeps a page-point controller in step with whichever page the list snaps to. Init clears the
 * list, slices the data into pages, creates a container for each page and gives it its slice and
 * page index. An empty list still gets one blank page.
 */
namespace Veltafen
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// At runtime U must really be a List&lt;W&gt;, because Init casts the data through object and
    /// any other type throws InvalidCastException.
    /// </summary>
    public class StorePanel<T, U, W> : MonoBehaviour, IGameObject, IDataPanel<U>
        where T : IDataView<W>
    {
        protected const int NUMBER_VIEWS = 4;
        public UIScrollList list;
        public GameObject listItem;
        private List<W> dataList;

        private PagePointController pageController = new PagePointController();

        protected bool initialized;

        public Vector3 startPagePosition;

        /// <summary>
        /// Ceiling division by four: 10 items give 10 / 4 + 1 = 3 pages, 8 items give 2, and 0
        /// items give 0. It reads dataList, so it is only valid once Init has set it.
        /// </summary>
        public int GetNumberPages()
        {
            if (this.dataList.Count % NUMBER_VIEWS == 0)
            {
                return this.dataList.Count / NUMBER_VIEWS;
            }
            else
            {
                return this.dataList.Count / NUMBER_VIEWS + 1;
            }
        }

        /// <summary>
        /// Draws a red sphere in the editor at startPagePosition, converted to world space, where
        /// the page points are placed.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(this.transform.TransformPoint(this.startPagePosition), 6f);
        }

        public virtual void OnEnable()
        {
        }

        public void Init(U data)
        {
            this.ResetPanel();
            this.dataList = (List<W>)(object)data;
            // Page k holds items k*4 through k*4+3, so 10 items split into [0..3], [4..7] and [8,
            // 9].
            List<W>[] childrens = new List<W>[this.GetNumberPages()];

            for (int k = 0; k < this.GetNumberPages(); k++)
            {
                List<W> list = this.dataList.Skip(k * NUMBER_VIEWS).ToList();
                childrens[k] = list.Take(NUMBER_VIEWS).ToList();
            }

            for (int i = 0; i < this.GetNumberPages(); i++)
            {
                IUIListObject obj = this.list.CreateItem(this.listItem);
                // The list item prefab must carry a BaseStoreListItemContainer<W>, or this cast
                // fails on a null component.
                BaseStoreListItemContainer<W> con = (BaseStoreListItemContainer<W>)obj.gameObject
                    .GetComponent(typeof(BaseStoreListItemContainer<W>));
                con.Init(childrens[i]);
                con.SetPage(i);
            }

            // With no items, a single empty page 0 is created so the list is not left without
            // content.
            if (this.GetNumberPages() == 0)
            {
                IUIListObject obj = this.list.CreateItem(this.listItem);
                BaseStoreListItemContainer<W> con = (BaseStoreListItemContainer<W>)obj.gameObject
                    .GetComponent(typeof(BaseStoreListItemContainer<W>));
                con.Init(new List<W>());
                con.SetPage(0);
            }

            this.list.AddItemSnappedDelegate(this.OnSnapped);
            // The page controller receives the final item count, so its points match the pages
            // created above, including the blank one.
            this.pageController.Init(this, this.startPagePosition, this.list.Count);
            
            if (this.list.Count > 0)
            {
                // Scrolls back to the first page so a refilled panel always starts at page 0.
                this.list.ScrollListTo(0);
            }

            // While quest "MQ0002" is running, arrow 1 is removed once the panel has been filled.
            if (Game.GetQuestManager().IsRunning("MQ0002"))
            {
                ManualArrow.DestroyArrow(1);
            }
        }

        public void ResetPanel()
        {
            this.list.ClearList(true);
        }

        private void OnSnapped(IUIListObject obj)
        {
            // The snapped page comes from the index stored by SetPage, and indexes outside the
            // list range are ignored.
            int curPage = ((BaseStoreListItemContainer<W>)obj.gameObject
                .GetComponent(typeof(BaseStoreListItemContainer<W>))).GetPage();

            if (curPage >= 0 && curPage < this.list.Count)
            {
                this.pageController.SelectPage(curPage);
            }
        }

        /// <summary>
        ///  Очищение полей.
        /// </summary>
        private void OnDestroy()
        {
            this.listItem = null;
            this.list = null;
        }

        /// <summary> Получение ссылки на игровой объект текущего потомка </summary>
        /// <returns> Ссылка на игровой объект</returns>
        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
