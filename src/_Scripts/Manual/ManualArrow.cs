/*
 * Spawns and animates tutorial pointer arrows. A static Create picks the Look or Tap prefab,
 * places and rotates it for the move direction, then calls Init. Init stores the ManualArrowData
 * and starts a coroutine that loops three run-time clips: slide by OFFSET, squash, slide back.
 * Each frame Update destroys the arrow when its parent is gone or inactive, or when Duration has
 * elapsed. It also hides the sprite while the arrow has drifted horizontally from its start.
 * DestroyArrow and DestoyAll remove arrows found in the scene, by id or all at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Veltafen
{
	[AddComponentMenu("Manual/Manual Arrow")]
	public class ManualArrow : MonoBehaviour
	{
		/// <summary>
		/// Duration is read only when NeedDestroy is true, and ParentObject is checked only when
		/// HasParent is true. ArrowId is what DestroyArrow matches against.
		/// </summary>
		public class ManualArrowData
		{

			public bool NeedDestroy
			{ get; set; }

			public float Duration
			{ get; set; }

			public ManualArrowMoveDirection MoveDirection
			{ get; set; }

			public int ArrowId
			{ get; set; }

			public ArrowType Type
			{ get; set; }

			public bool HasParent
			{ get; set; }

			public GameObject ParentObject
			{ get; set; }
		}

		public enum ManualArrowMoveDirection
		{
			UpToDown,
			DownToUp,
			LeftToRight,
			RightToLeft,
		}

		public enum ArrowType
		{
			Look, 
			Tap,
		}

		// arrow ids of the tutorial quests, apart from the numeric ids used elsewhere
		public enum ManualArrowType
		{
			/// <summary>
			/// The members after this one count up from 200, so the last is 210.
			/// </summary>
			CreateHudCollectionArrow = 200,
			CreateChargeCollectionArrow,
			ShowHudPanelArrow,
			FoodF0001Arrow,
			BuyButtonF0001Arrow,
			UseButtonF0001Arrow,
			PlayersPanelArrow,
			PlayersPanelArrow2,
			MQ0007TargetArrow,
			ArrowOnEnemyInHallway,
			ArrowOnEnemyKillPanel,
		}

		#region Public Functions

		/// <summary>
		/// destroyTimer accumulates seconds toward data.Duration. startedPos is the world-space
		/// reference for the drift check in Update; Create sets it after Init.
		/// </summary>
		private float destroyTimer;
		private Vector3 startedPos;
		private bool initialized;
		private ManualArrowData data;

		/// <summary>
		/// OFFSET serves both as the slide distance of the down and up clips and as the drift
		/// threshold in Update. Both slides last 0.4 s and the squash 0.6 s.
		/// </summary>
		private float DOWN_ANIMATION_TIME = 0.4f;
		private float UP_ANIMATION_TIME = 0.4f;
		private float OFFSET = 100f;
		private float SCALE_ANIMATION_TIME = 0.6f;
		private float MAX_SCALE = 1.3f;
		private float MIN_SCALE = 0.6f;

		public ManualArrowData GetData()
		{
			return data;
		}

		#endregion

		#region Private Functions

		private void Init(ManualArrowData data)
		{
			this.data = data;
			destroyTimer = 0;
			initialized = true;
			StartCoroutine(CorAnimation());
		}

		private void Update()
		{
			if (data != null)
			{
				if (data.HasParent)
				{
					// A destroyed parent converts to false under Unity's object comparison, so the
					// else branch removes the arrow as well.
					if (data.ParentObject)
					{
						if (!data.ParentObject.active)
						{

							Debug.Log("PARENT DISABLED");
							StopAllCoroutines();
							Destroy(this.gameObject);
							return;
						}

						// Drift is measured on world x. With startedPos.x 0, an x of 120 hides the
						// sprite, and an x of 80 shows it again.
						if (Mathf.Abs(transform.position.x - startedPos.x) >= OFFSET)
						{
							Debug.Log("IS MOVING");
							GetComponent<PackedSprite>().Hide(true);
						}
						else
						{
							GetComponent<PackedSprite>().Hide(false);
						}
					}
					else
					{
						StopAllCoroutines();
						Destroy(this.gameObject);
						return;
					}
				}

				if (data.NeedDestroy)
				{
					// With Duration 3, the arrow is destroyed on the first frame where the summed
					// frame times reach 3 seconds.
					destroyTimer += Time.deltaTime;
					if (destroyTimer >= data.Duration)
					{
						StopAllCoroutines();
						Destroy(this.gameObject);
						return;
					}
				}

			}
		}

		/// <summary>
		/// Disabling the arrow, including through an inactive parent hierarchy, destroys it rather
		/// than leaving it dormant.
		/// </summary>
		private void OnDisable()
		{
			StopAllCoroutines();
			Destroy(this.gameObject);
		}

		IEnumerator CorAnimation()
		{
			// The clips are built at run time and marked legacy, so they need the legacy Animation
			// component, which is added here if the prefab has none.
			if (!GetComponent<Animation>())
			{
				gameObject.AddComponent<Animation>();
			}

			AnimationCurve dxc = null;
			AnimationCurve dyc = null;
			AnimationCurve dzc = null;

			// The coroutine runs up to its first yield inside Init, so these curves capture
			// localPosition at that moment. For UpToDown with y 50, the down clip runs from 50 to
			// -50 over 0.4 s.
			switch (data.MoveDirection)
			{
			case ManualArrowMoveDirection.UpToDown:
				dxc = AnimationCurve.EaseInOut(0,transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x);
				dyc = AnimationCurve.EaseInOut(0,transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y - OFFSET);
				dzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
				break;
			case ManualArrowMoveDirection.DownToUp:
				dxc = AnimationCurve.EaseInOut(0,transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x);
				dyc = AnimationCurve.EaseInOut(0,transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y + OFFSET);
				dzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
				break;
			case ManualArrowMoveDirection.LeftToRight:
				dxc = AnimationCurve.EaseInOut(0,transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x + OFFSET);
				dyc = AnimationCurve.EaseInOut(0,transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y);
				dzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
				break;
			case ManualArrowMoveDirection.RightToLeft:
				dxc = AnimationCurve.EaseInOut(0,transform.localPosition.x, DOWN_ANIMATION_TIME, transform.localPosition.x - OFFSET);
				dyc = AnimationCurve.EaseInOut(0,transform.localPosition.y, DOWN_ANIMATION_TIME, transform.localPosition.y);
				dzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, DOWN_ANIMATION_TIME, transform.localPosition.z);
				break;
			}

			AnimationClip downClip = new AnimationClip();
			downClip.legacy = true;
			downClip.SetCurve("", typeof(Transform), "localPosition.x", dxc);
			downClip.SetCurve("", typeof(Transform), "localPosition.y", dyc);
			downClip.SetCurve("", typeof(Transform), "localPosition.z", dzc);

			// Halfway through the scale clip, x reaches 1.3 and y 0.6, and both return to their
			// starting values at the end; z stays unchanged.
			Keyframe[] sxFrames = {new Keyframe(0,transform.localScale.x), new Keyframe(SCALE_ANIMATION_TIME * 0.5f, MAX_SCALE), new Keyframe(SCALE_ANIMATION_TIME,transform.localScale.x)};
			Keyframe[] syFrames = {new Keyframe(0,transform.localScale.y), new Keyframe(SCALE_ANIMATION_TIME * 0.5f, MIN_SCALE), new Keyframe(SCALE_ANIMATION_TIME,transform.localScale.y)};
			Keyframe[] szFrames = {new Keyframe(0,transform.localScale.z), new Keyframe(SCALE_ANIMATION_TIME * 0.5f, transform.localScale.z), new Keyframe(SCALE_ANIMATION_TIME,transform.localScale.z)};

			AnimationCurve sxCurve = new AnimationCurve(sxFrames);
			AnimationCurve syCurve = new AnimationCurve(syFrames);
			AnimationCurve szCurve = new AnimationCurve(szFrames);

			AnimationClip scaleClip = new AnimationClip();
			scaleClip.legacy = true;
			scaleClip.SetCurve("", typeof(Transform), "localScale.x", sxCurve);
			scaleClip.SetCurve("", typeof(Transform), "localScale.y", syCurve);
			scaleClip.SetCurve("", typeof(Transform), "localScale.z", szCurve);

			AnimationCurve uxc = null;
			AnimationCurve uyc = null;
			AnimationCurve uzc = null;

			// The up clip mirrors the down clip. For UpToDown with y 50, it runs from -50 back to
			// 50, so each loop ends where it started.
			switch (data.MoveDirection)
			{
			case ManualArrowMoveDirection.UpToDown:
				uxc = AnimationCurve.EaseInOut(0,transform.localPosition.x, UP_ANIMATION_TIME, transform.localPosition.x);
				uyc = AnimationCurve.EaseInOut(0,transform.localPosition.y - OFFSET, UP_ANIMATION_TIME, transform.localPosition.y);
				uzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
				break;
			case ManualArrowMoveDirection.DownToUp:
				uxc = AnimationCurve.EaseInOut(0,transform.localPosition.x, UP_ANIMATION_TIME, transform.localPosition.x);
				uyc = AnimationCurve.EaseInOut(0,transform.localPosition.y + OFFSET, UP_ANIMATION_TIME, transform.localPosition.y);
				uzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
				break;
			case ManualArrowMoveDirection.LeftToRight:
				uxc = AnimationCurve.EaseInOut(0,transform.localPosition.x + OFFSET, UP_ANIMATION_TIME, transform.localPosition.x);
				uyc = AnimationCurve.EaseInOut(0,transform.localPosition.y, UP_ANIMATION_TIME, transform.localPosition.y);
				uzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
				break;
			case ManualArrowMoveDirection.RightToLeft:
				uxc = AnimationCurve.EaseInOut(0,transform.localPosition.x - OFFSET, UP_ANIMATION_TIME, transform.localPosition.x);
				uyc = AnimationCurve.EaseInOut(0,transform.localPosition.y, UP_ANIMATION_TIME, transform.localPosition.y);
				uzc = AnimationCurve.EaseInOut(0,transform.localPosition.z, UP_ANIMATION_TIME, transform.localPosition.z);
				break;
			}

			AnimationClip upClip = new AnimationClip();
			upClip.legacy = true;
			upClip.SetCurve("", typeof(Transform), "localPosition.x", uxc);
			upClip.SetCurve("", typeof(Transform), "localPosition.y", uyc);
			upClip.SetCurve("", typeof(Transform), "localPosition.z", uzc);

			GetComponent<Animation>().AddClip(downClip, "down");
			GetComponent<Animation>().AddClip(scaleClip, "scale");
			GetComponent<Animation>().AddClip(upClip, "up");

			// Loops until the object is destroyed or StopAllCoroutines runs. isPlaying is polled
			// at each frame end, and the next clip starts only once the current one has finished.
			while (true)
			{
				GetComponent<Animation>().Play("down");
				while (GetComponent<Animation>().isPlaying)
				{
					yield return new WaitForEndOfFrame();
				}
				GetComponent<Animation>().Play("scale");
				while (GetComponent<Animation>().isPlaying)
				{
					yield return new WaitForEndOfFrame();
				}
				GetComponent<Animation>().Play("up");
				while (GetComponent<Animation>().isPlaying)
				{
					yield return new WaitForEndOfFrame();
				}
			}
		}

		#endregion

		public static GameObject Create(ManualArrowData aData, Vector3 position)
		{
			GameObject prefab = null;
			switch (aData.Type)
			{
			case ArrowType.Look:
				prefab = PrefabsHolder.GetManualArrowLookPrefab();
				break;
			case ArrowType.Tap:
				prefab = PrefabsHolder.GetManualArrowTapPrefab();
				break;
			}
			GameObject arrow = (GameObject)Instantiate(prefab);

			// The arrow is parented only when HasParent is set and the parent still exists;
			// otherwise localPosition is effectively a world position.
			if (aData.HasParent)
			{
				if (aData.ParentObject)
				{
					arrow.transform.parent = aData.ParentObject.transform;
				}
			}
			arrow.transform.localPosition = position;
			Quaternion rotation = Quaternion.identity;
			// UpToDown keeps the prefab's rotation; the other directions turn it about z by 180,
			// 90 or 270 degrees.
			switch (aData.MoveDirection)
			{
			case ManualArrowMoveDirection.UpToDown:
				rotation = Quaternion.identity;
				break;
			case ManualArrowMoveDirection.DownToUp:
				rotation = Quaternion.Euler(0, 0, 180);
				break;
			case ManualArrowMoveDirection.LeftToRight:
				rotation = Quaternion.Euler(0, 0, 90);
				break;
			case ManualArrowMoveDirection.RightToLeft:
				rotation = Quaternion.Euler(0, 0, 270);
				break;
			}
			arrow.transform.localRotation = rotation;
			// Init must follow the position assignment, since the animation curves are built from
			// localPosition when Init runs. startedPos is then taken from the placed world
			// position.
			arrow.GetComponent<ManualArrow>().Init(aData);
			arrow.GetComponent<ManualArrow>().startedPos = arrow.transform.position;
			return arrow;
		}

		/// <summary>
		/// This variant always parents to the given transform, whatever HasParent says. It uses a
		/// fixed drift reference of (0, 166, 15) rather than the arrow's own position.
		/// </summary>
		public static GameObject Create(ManualArrowData aData, Vector3 position, Transform parent)
		{
			GameObject prefab = null;
			switch (aData.Type)
			{
			case ArrowType.Look:
				prefab = PrefabsHolder.GetManualArrowLookPrefab();
				break;
			case ArrowType.Tap:
				prefab = PrefabsHolder.GetManualArrowTapPrefab();
				break;
			}
			GameObject arrow = (GameObject)Instantiate(prefab);
			arrow.transform.parent = parent;

			arrow.transform.localPosition = position;
			Quaternion rotation = Quaternion.identity;
			switch (aData.MoveDirection)
			{
			case ManualArrowMoveDirection.UpToDown:
				rotation = Quaternion.identity;
				break;
			case ManualArrowMoveDirection.DownToUp:
				rotation = Quaternion.Euler(0, 0, 180);
				break;
			case ManualArrowMoveDirection.LeftToRight:
				rotation = Quaternion.Euler(0, 0, 90);
				break;
			case ManualArrowMoveDirection.RightToLeft:
				rotation = Quaternion.Euler(0, 0, 270);
				break;
			}
			arrow.transform.localRotation = rotation;
			arrow.GetComponent<ManualArrow>().Init(aData);
			arrow.GetComponent<ManualArrow>().startedPos = new Vector3(0,166,15);
			return arrow;
		}

		/// <summary>
		/// Destroys every arrow whose data carries this id, so arrows sharing an id are all
		/// removed.
		/// </summary>
		public static void DestroyArrow(int arrowId)
		{
			ManualArrow[] arrows = SceneUtils.FindObjectsOfType<ManualArrow>();
			foreach (ManualArrow item in arrows)
			{
				if (item.GetData().ArrowId == arrowId)
				{
					Destroy(item.gameObject);
				}
			}
		}
		
		/// <summary>
		/// Destroys every ManualArrow the scene search returns, whatever its id.
		/// </summary>
		public static void DestoyAll()
		{
			ManualArrow[] arrows = SceneUtils.FindObjectsOfType<ManualArrow>();
			foreach (ManualArrow item in arrows)
			{
				Destroy(item.gameObject);
			}
		}
	}
}
