/*
 * Shows one medal for the serialized rank. It uses that rank's own medal texture once the
 * achievement's stored rank reaches it, and the texture for rank 0 otherwise. Example: at rank 3,
 * medals 1 to 3 show their own textures, while medals 4 and 5 show the rank-0 texture.
 */
using UnityEngine;
using Veltafen.Achievments;

namespace Veltafen
{
	[AddComponentMenu("Achievments/Achievment Medal View")]
	[RequireComponent(typeof(SpriteBase))]
	public class AchievmentMedalView : MonoBehaviour, IGameObject, IDataView<Achievment>
	{
		[SerializeField]
		private int rank;

		public AchievmentMedalView ()
		{	}

		public void Init (Achievment data)
		{
			if (this.rank <= data.State.Rank) {
				this.GetComponent<SpriteBase>().SetTex (TexturesHolder.GetAchievmentMedalTexture (this.rank));
			} else {
				this.GetComponent<SpriteBase>().SetTex (TexturesHolder.GetAchievmentMedalTexture (0));
			}
		}

		public void ResetView ()
		{
			this.GetComponent<SpriteBase>().SetTex(TexturesHolder.GetTransparentTexture());
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}
	}
}
