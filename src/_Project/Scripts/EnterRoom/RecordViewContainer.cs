/*
 * Shows one record row. Init gives the player's own row a panel texture and writes the rank, count
 * and a shortened user name; Reset blanks both the texture and the text.
 */
using System;
using UnityEngine;
using Veltafen.Data;

namespace Veltafen
{
  [AddComponentMenu("Game/EnterRoom/RecordViewContainer")]
  public class RecordViewContainer : MonoBehaviour, IGameObject, IDataView<RecordViewContainer.InitData>
  {
    public Controls controls;

    #region Public classes

    [Serializable]
    public class Controls : BaseViewControls<InitData>
    {
      public SpriteBase pan;
      public SpriteText nameCountText;

      public override void Init(InitData data, IGameObject parent)
      {
        base.Init(data, parent);

        if(data.IsPlayer)
        {
          pan.SetTex(TexturesHolder.GetRecordPanTexture());
        }
        else
        {
          pan.SetTex(TexturesHolder.GetTransparentTexture());
        }

        // A count of int.MinValue marks a row with no record and leaves the text empty. Otherwise
        // the text reads like "3. 1500 - name", where the rank comes from RecordCounter.
        if(data.Data.GetCount() != int.MinValue)
        {
          nameCountText.Text = data.RecordCounter.ToString() + ". " + System.Convert.ToString(data.Data.GetCount()) + " - " + GetVerifiedUserName(data.Data.GetUserName());
        }
        else
        {
          nameCountText.Text = string.Empty;
        }
      }

      /// <summary>
      /// Returns empty for a null or empty name; otherwise returns the trimmed name cut to its
      /// first 10 characters. For example, "  abcdefghijkl " becomes "abcdefghij", and a name of
      /// only spaces becomes empty.
      /// </summary>
      string GetVerifiedUserName(string nm)
      {
        if(string.IsNullOrEmpty(nm))
        {
          return string.Empty;
        }

        if(nm.Trim().Length > 10)
        {
          return nm.Trim().Substring(0, 10);
        }

        return nm.Trim();
      }

      public override void Reset()
      {
        pan.SetTex(TexturesHolder.GetTransparentTexture());
        nameCountText.Text = string.Empty;
      }
    }

    public class InitData
    {
      public RecordData Data { get; set; }

      public bool IsPlayer { get; set; }

      public int RecordCounter { get; set; }
    }

    #endregion

    #region IDataView implementation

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

    #endregion
  }
}
