/*
 * Lets a GUITexture control point be dragged with the left mouse button. It moves the point to the
 * cursor in viewport coordinates and notifies the owning Bezier2EditorLine when one is set.
 */
using UnityEngine;

public class BezieEditorPointGUITexture : MonoBehaviour {
	Bezier2EditorLine controller;
	
	public void Init(Bezier2EditorLine controller)
	{
		this.controller = controller;
	}
	
	void Update () {
		if(Input.GetMouseButton(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
		{
			transform.position = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if(controller)controller.OnPointPositionChanged();
		}
	}
}
