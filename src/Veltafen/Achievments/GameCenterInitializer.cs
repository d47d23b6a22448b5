/*
 * Starts Game Center setup by calling the manager's Init when the component starts.
 */
using UnityEngine;

namespace Veltafen {
	[AddComponentMenu("Achievments/Game Center Initializer")]
	public class GameCenterInitializer : MonoBehaviour {
		void Start() {
			Game.GetGameCenterManager().Init();
		}

		void Update() {
		}
	}
}
