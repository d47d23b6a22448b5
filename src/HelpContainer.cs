using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    // one page of the help panel's list: a title and its text
    public class HelpContainer : MonoBehaviour
    {
        #region Inspector

        public SpriteText titleText;
        public SpriteText contentText;

        #endregion

        public int pageNumber;

        /// <summary>
        /// titleKey and textKey are localization keys, not displayed text. pageNumber is kept as
        /// public state.
        /// </summary>
        public void Load(string titleKey, string textKey, int pageNumber)
        {
            this.pageNumber = pageNumber;
            titleText.Text = Localization.GetText(titleKey);
            contentText.Text = Localization.GetText(textKey);
        }
    }
}
