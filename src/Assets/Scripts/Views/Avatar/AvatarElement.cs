/*
 * Makes a button report its avatar id to the open AvatarPanel; the click handler is attached in
 * OnEnable, and a click does nothing when no panel singleton exists.
 */
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Game/Avatar/Element"), RequireComponent(typeof(UIButton))]
	public class AvatarElement : MonoBehaviour
	{
		public int avatarId;

		private void OnEnable()
		{
			base.GetComponent<UIButton>().SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClick));
		}

		private void OnClick(IUIObject btn)
		{
			if (Singleton<AvatarPanel>.GetSingleton(false))
			{
				Singleton<AvatarPanel>.GetSingleton(false).SelectElement(this.GetAvatarId());
			}
		}

		public int GetAvatarId()
		{
			return this.avatarId;
		}
	}
}
