using UnityEngine;

namespace Veltafen
{
    // the contents page of the help panel's list: its buttons scroll the list to the pages (page i at item i)
    public class HelpContastsContainer : MonoBehaviour
    {
        #region Inspector

        public UIButton[] pageButtons;

        #endregion

        public int pageNumber;

        public void Init(UIScrollList list, int pageNumber)
        {
            this.pageNumber = pageNumber;

            for (int i = 0; i < pageButtons.Length; i++)
            {
                int page = i + 1;
                pageButtons[i].SetValueChangedDelegate((btn) =>
                {
                    list.ScrollToItem(page, 1.0f);
                });
            }
        }
    }
}
