/*
 * Fills a player frame with a user's shortened name, level and avatar texture, or blanks all three
 * on reset.
 */
using System;

using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Network/Wall/Wall Player Frame")]
	public class WallPlayerFrame : MonoBehaviour, IGameObject, IDataView<Data.UserData>
	{	
		#region class Controls
		[Serializable]
		public class Controls : IViewControls<Data.UserData>
		{
			public SpriteText playerName;
			public SpriteText playerLevel;
			public SpriteBase playerIcon;
			
			private Data.UserData data;
			private IGameObject parent;
			
			public void Init(Data.UserData data, IGameObject parent)
			{
				this.data = data;
				this.parent = parent;

				// Null data leaves whatever the frame showed before; call ResetView to blank it.
				if(data != null)
				{
					playerName.Text = GetVerifiedName(data.GetName());
					playerLevel.Text = data.GetLevel().ToString();
					
					playerIcon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
				}
			}
			
			/// <summary>
			/// Null or empty input gives an empty string. Otherwise the name is trimmed and cut to
			/// at most 10 characters, so "  Maximilianus " becomes "Maximilian".
			/// </summary>
			private string GetVerifiedName(string nm)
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
			
			public void Reset()
			{
				playerName.Text = string.Empty;
				playerLevel.Text = string.Empty;
				playerIcon.SetTex(TexturesHolder.GetTransparentTexture());
			}
		}
		#endregion
		
		#region fields
		public Controls controls;
		#endregion
		
		#region methods
		public void Init(Data.UserData data)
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
