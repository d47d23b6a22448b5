/*
 * Shows one ingredient as an icon, a name and its drop chance followed by a percent sign. Init
 * fills the three controls from the IngredientData. ResetView only puts the icon back to the
 * transparent texture and leaves both texts as they were.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
  public class IngredientDataViewContainer : MonoBehaviour, IGameObject, IDataView<IngredientDataViewContainer.InitData>
  {
    public Controls controls;

    public class InitData
    {
      public IngredientData Data { get; set; }
    }

    [System.Serializable]
    public class Controls
    {
      public SpriteBase icon;
      public SpriteText ingredientName;
      public SpriteText probText;

      public void Init(InitData data, IGameObject parent)
      {
        icon.SetTex(data.Data.GetTexture());
        ingredientName.Text = data.Data.GetName();
        probText.Text = data.Data.GetDropProb().ToString() + "%";
      }

      public void Reset()
      {
        icon.SetTex(TexturesHolder.GetTransparentTexture());
      }
    }

    public void Init(InitData data)
    {
      controls.Init(data, this);
    }

    public void ResetView()
    {
      controls.Reset();
    }

    public GameObject GetGameObject()
    {
      return gameObject;
    }
  }
}
