/*
 * Shows one row of friends, with one GiftFriendsView per slot, and passes itself to the shared
 * view controls as their parent.
 */
using System;
using System.Collections.Generic;
using Veltafen.Data;
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIListItemContainer))]
	[AddComponentMenu("Network/Gift Friends Container")]
	public class GiftFriendsContainer : MonoBehaviour, IGameObject, IDataView<List<UserData>>
	{
		[Serializable]
		public class Controls : BaseViewControls<List<UserData>>
		{
			public GiftFriendsView[] views;
			
			public override void Init (List<UserData> data, IGameObject parent)
			{
				base.Init (data, parent);
				
				// Slots past data.Count are reset, so a short last row shows empty slots. Users
				// past views.Length are not shown.
				for(int i = 0; i < views.Length; ++i)
				{
					if(i < data.Count)
					{
						views[i].Init(data[i]);
					}
					else
					{
						views[i].ResetView();
					}
				}
			}
			
			/// <summary>
			/// Clears every slot, however many were filled.
			/// </summary>
			public override void Reset ()
			{
				for(int i = 0; i < views.Length; ++i)
				{
					views[i].ResetView();
				}
			}
		}
		
		public Controls controls;
		
		public void Init (List<UserData> data)
		{
			controls.Init(data, this);
		}

		public void ResetView ()
		{
			controls.Reset();
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}
	}
}
