/*
 * Creates the splash text object at y -1200 and issues two PanelMover moves in turn: to the
 * origin, then to x -1200, both with duration t.
 */
using UnityEngine;


namespace Veltafen {
	public class spleshText : MonoBehaviour {

		static private Vector3 position = new Vector3(0.0f, -1200.0f, -201.0f);
		static private Vector3 stopPosition = new Vector3(0.0f,0.0f, -201.0f);
		static private Vector3 endPosition = new Vector3(-1200.0f,0.0f, -201.0f);
		static int moveTime;

		public static void LoadSpleshScreen(int t) {

			GameObject splash = Utils.CreateObject ("SplashScreen/Text");
			splash.transform.localPosition = position;
			moveTime = t;


			splash.GetComponent<PanelMover>().MovePanel(position, stopPosition, moveTime);
			splash.GetComponent<PanelMover>().MovePanel(stopPosition, endPosition, moveTime);
		}

	}
}
