/*
 * Splash-screen component with static timing and earth position values; LoadSplash constructs a
 * GameController without keeping the reference.
 */
using UnityEngine;

namespace Veltafen {
	public class SpleshScreenController : MonoBehaviour {

		private static float time = 1.5f;
		private static bool ifSpleshScreanStop = false;

		private static Vector3 earthStartPosition = new Vector3 (0.0f, 0.0f, -202.0f);
		private static Vector3 endEarthPosition = new Vector3 (0.0f, 0.0f, -202.0f);
		private static Vector3 stopEarthPosition = new Vector3 (0.0f, 0.0f, -202.0f);
		private static float stopTime = 2.0f;

		public void LoadSplash() {
			var gc = new GameController();
		}
	}
}
