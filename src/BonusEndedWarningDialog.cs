/*
 * An empty component; its Start and Update hooks do nothing.
 */
using UnityEngine;
using Veltafen.DataResources;

public class BonusEndedWarningDialog : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
