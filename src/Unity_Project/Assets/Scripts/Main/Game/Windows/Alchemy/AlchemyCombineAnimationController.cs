/*
 * Plays the combine effect as four chained stages of 0.5 seconds. Each stage spawns the next
 * ingredient's sprite, from views 0 to 3, and moves every sprite spawned so far along a fresh
 * curved path. Input is locked from the first call until the final cleanup, which spawns particles
 * at the four sprites, destroys them, unlocks input and then runs the caller's result action. The
 * views array must hold at least four views whose data carries an ingredient.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
	public class AlchemyCombineAnimationController : MonoBehaviour {
		/// <summary>
		/// Fields are named by sprite (S0 to S3) and stage (PATH0 to PATH3), each giving start,
		/// control and end points. A sprite's end point in one stage equals its start in the next;
		/// for example, S0 ends stage 1 at (501, -199), where its stage 2 path begins, so sprites
		/// don't jump between stages.
		/// </summary>
		private Vector3 S0_PATH0_P0 = new Vector3(-390, 125, -42);
		private Vector3 S0_PATH0_P1 = new Vector3(-12, 386, -42);
		private Vector3 S0_PATH0_P2 = new Vector3(309, 125, -42);

		private Vector3 S0_PATH1_P0 = new Vector3(309, 125, -42);
		private Vector3 S0_PATH1_P1 = new Vector3(-35.5f, -161f, -42);
		private Vector3 S0_PATH1_P2 = new Vector3(501, -199, -42);

		/// <summary>
		/// Sprites sit at z -42, -42.2, -42.4 and -42.6, so each has its own depth and overlapping
		/// sprites never share a z.
		/// </summary>
		private Vector3 S1_PATH1_P0 = new Vector3(309, 125, -42.2f);
		private Vector3 S1_PATH1_P1 = new Vector3(796, 191, -42.2f);
		private Vector3 S1_PATH1_P2 = new Vector3(501, -199, -42.2f);

		private Vector3 S0_PATH2_P0 = new Vector3(501, -199, -42);
		private Vector3 S0_PATH2_P1 = new Vector3(1, 130, -42);
		private Vector3 S0_PATH2_P2 = new Vector3(-577, -195, -42);

		private Vector3 S1_PATH2_P0 = new Vector3(501, -199, -42.2f);
		private Vector3 S1_PATH2_P1 = new Vector3(-38, -59, -42.2f);
		private Vector3 S1_PATH2_P2 = new Vector3(-577, -195, -42.2f);

		private Vector3 S2_PATH2_P0 = new Vector3(501, -199, -42.4f);
		private Vector3 S2_PATH2_P1 = new Vector3(-51.4f, -400, -42.4f);
		private Vector3 S2_PATH2_P2 = new Vector3(-577, -195, -42.4f);

		private Vector3 S0_PATH3_P0 = new Vector3(-577, -195, -42);
		private Vector3 S0_PATH3_P1 = new Vector3(-658, -195, -42);
		private Vector3 S0_PATH3_P2 = new Vector3(-137.4f, 92, -42);

		private Vector3 S1_PATH3_P0 = new Vector3(-577, -195, -42.2f);
		private Vector3 S1_PATH3_P1 = new Vector3(595, -484, -42.2f);
		private Vector3 S1_PATH3_P2 = new Vector3(104.7f, 92, -42.2f);

		private Vector3 S2_PATH3_P0 = new Vector3(-577, -195, -42.4f);
		private Vector3 S2_PATH3_P1 = new Vector3(-331, -570, -42.4f);
		private Vector3 S2_PATH3_P2 = new Vector3(105, -131, -42.4f);

		/// <summary>
		/// The final end points leave the four sprites near (-137, 92), (105, 92), (105, -131) and
		/// (-140, -141), around the origin.
		/// </summary>
		private Vector3 S3_PATH3_P0 = new Vector3(-577, -195, -42.6f);
		private Vector3 S3_PATH3_P1 = new Vector3(-281, -323, -42.6f);
		private Vector3 S3_PATH3_P2 = new Vector3(-140.4f, -141, -42.6f);

		/// <summary>
		/// Each stage lasts this many seconds, so the movement takes about 2 seconds before the
		/// cleanup.
		/// </summary>
		private float duration = 0.5f;
		private Vector2 size = new Vector2(120, 120);

		public void Complete(AlchemyPanelIngredientView[] views, Action resultAction) {
			Game.GetGameState().SetInputLocked(true);
			var obj1 = ObjectUtils.CreateSpriteWithTexture(views[0].GetData().Ingredient.GetTexture(), S0_PATH0_P0, size);
			// Only the newest sprite of each stage gets a completion callback; the others get null
			// and rely on the equal duration to finish together.
			obj1.AddComponent<AlchemyBezie>().StartMoving(S0_PATH0_P0, S0_PATH1_P1, S0_PATH0_P2, duration, delegate () {
				var obj2 = ObjectUtils.CreateSpriteWithTexture(views[1].GetData().Ingredient.GetTexture(), S1_PATH1_P0, size);
				obj1.GetComponent<AlchemyBezie>().StartMoving(S0_PATH1_P0, S0_PATH1_P1, S0_PATH1_P2, duration, null);
				obj2.AddComponent<AlchemyBezie>().StartMoving(S1_PATH1_P0, S1_PATH1_P1, S1_PATH1_P2, duration, delegate () {
					var obj3 = ObjectUtils.CreateSpriteWithTexture(views[2].GetData().Ingredient.GetTexture(), S2_PATH2_P0, size);
					obj1.GetComponent<AlchemyBezie>().StartMoving(S0_PATH2_P0, S0_PATH2_P1, S0_PATH2_P2, duration, null);
					obj2.GetComponent<AlchemyBezie>().StartMoving(S1_PATH2_P0, S1_PATH2_P1, S1_PATH2_P2, duration, null);
					obj3.AddComponent<AlchemyBezie>().StartMoving(S2_PATH2_P0, S2_PATH2_P1, S2_PATH2_P2, duration, delegate() {
						var obj4 = ObjectUtils.CreateSpriteWithTexture(views[3].GetData().Ingredient.GetTexture(), S3_PATH3_P0, size);
						obj1.GetComponent<AlchemyBezie>().StartMoving(S0_PATH3_P0, S0_PATH3_P1, S0_PATH3_P2, duration, null);
						obj2.GetComponent<AlchemyBezie>().StartMoving(S1_PATH3_P0, S1_PATH3_P1, S1_PATH3_P2, duration, null);
						obj3.GetComponent<AlchemyBezie>().StartMoving(S2_PATH3_P0, S2_PATH3_P1, S2_PATH3_P2, duration, null);
						obj4.AddComponent<AlchemyBezie>().StartMoving(S3_PATH3_P0, S3_PATH3_P1, S3_PATH3_P2, duration, delegate() {
							Singleton<GameController>.GetSingleton().Execute(delegate () {
								var p = PrefabsHolder.GetAlchemyParticlesPrefab();
								// Subtracting Vector3.forward lowers z by one, so each particle
								// effect is placed one unit off its sprite's depth.
								ObjectUtils.CreateGameObject(p, obj1.transform.position - Vector3.forward);
								ObjectUtils.CreateGameObject(p, obj2.transform.position - Vector3.forward);
								ObjectUtils.CreateGameObject(p, obj3.transform.position - Vector3.forward);
								ObjectUtils.CreateGameObject(p, obj4.transform.position - Vector3.forward);
								GameObject.Destroy(obj1.gameObject);
								GameObject.Destroy(obj2.gameObject);
								GameObject.Destroy(obj3.gameObject);
								GameObject.Destroy(obj4.gameObject);
								// Input is unlocked before resultAction, so the result code runs
								// with input already free.
								Game.GetGameState().SetInputLocked(false);

								if (resultAction != null) {
									resultAction();
								}
							}, 0.5f);
						});
					});
				});
			});
		}
	}
}
