/*
 * Shows one list row's icon and name from its Data; ResetView blanks both.
 */
using UnityEngine;

namespace Veltafen
{
	// one found element (collection, charge, weapon or ingredient) in the exit room panel's list
	[AddComponentMenu("Game/EnterRoom/Exit Panel Element View Container")]
	public class ExitPanelElementViewContainer : MonoBehaviour, IGameObject, IDataView<ExitPanelElementViewContainer.Data>
	{
		[SerializeField]
		private SpriteBase icon;

		[SerializeField]
		private SpriteText nameText;

		public class Data
		{
			public Texture2D Icon { get; set; }

			public string Name { get; set; }
		}

		public void Init(Data data)
		{
			icon.SetTex(data.Icon);
			nameText.Text = data.Name;
		}

		public void ResetView()
		{
			// The transparent texture, rather than null, blanks the icon while the sprite keeps a
			// texture.
			icon.SetTex(TexturesHolder.GetTransparentTexture());
			nameText.Text = string.Empty;
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}
	}
}
