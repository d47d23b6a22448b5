/*
 * Fills a scroll list with one row per loaded achievement, creating each row from the prefab and
 * initializing its AchievmentDataContainer.
 */
using UnityEngine;
using Veltafen.Achievments;

namespace Veltafen
{
	[AddComponentMenu("Achievments/Achievment Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class AchievmentPanel : MonoBehaviour
	{
		[SerializeField]
		UnityEngine.GameObject listItemPrefab;

		[SerializeField]
		UIScrollList list;

		private bool initialized;

		public AchievmentPanel ()
		{
		}

		private void Init ()
		{
			foreach (Achievment ach in Game.GetAchievmentManager().Achievments) {
				IUIListObject newItem = list.CreateItem (listItemPrefab);
				newItem.gameObject.GetComponent<AchievmentDataContainer> ().Init (ach);
			}
						
			 list.ScrollToItem (1, 1f);
		}

		void Update ()
		{
			// The flag makes the list fill once, on the first Update, and never again for this
			// panel.
			if (!this.initialized) {
				this.initialized = true;
				Init ();
			}
		}
	
		void OnDestroy ()
		{
			Debug.Log ("OnDestroy AchievmentPanel");

			this.listItemPrefab = null;
			this.list = null;
		}
	}
}
