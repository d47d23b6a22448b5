/*
 * Writes a news item's title, content and date into its three text fields.
 */
using UnityEngine;
using Veltafen.Network;

namespace Veltafen
{
    // one news item in the news tab's list
    public class NewsContainer : MonoBehaviour
    {
        #region Inspector

        public SpriteText titleText;
        public SpriteText contentText;
        public SpriteText dateText;

        #endregion

        public void Init(NewsData data)
        {
            titleText.Text = data.GetTitle();
            contentText.Text = data.GetContent();
            // The date is shown in the current culture's short date format.
            dateText.Text = data.GetDate().ToShortDateString();
        }
    }
}
