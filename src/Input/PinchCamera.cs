using UnityEngine;

[AddComponentMenu("Input/Pinch Camera")]
public class PinchCamera : Singleton<PinchCamera> {
	// Use this for initialization
	void Start () {
	
	}
}
