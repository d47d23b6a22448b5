/*
 * Fills the title, description and icon of one list entry from a DataMG. The icon texture is
 * fetched from TexturesHolder by the entry's icon name.
 */
using UnityEngine;
using Veltafen;

// one game in the "more games" list
public class MGContainer : MonoBehaviour
{
    #region Inspector

    public SpriteText titleText;
    public SpriteText descriptionText;
    public SpriteBase icon;

    #endregion

    public void Init(DataMG data)
    {
        titleText.Text = data.GetTitle();
        descriptionText.Text = data.GetText();
        icon.SetTexture(TexturesHolder.GetTexture(data.GetIcon()));
    }
}
