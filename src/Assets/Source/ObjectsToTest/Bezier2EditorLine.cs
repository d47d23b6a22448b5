using UnityEngine;

// editing aid for a Bezier2Animatable curve: its start, mid and end points are GUITexture handles;
// when a handle is dragged the curve's points are logged in world space
public class Bezier2EditorLine : MonoBehaviour {
	public BezieEditorPointGUITexture start;
	public BezieEditorPointGUITexture mid;
	public BezieEditorPointGUITexture end;
	
	void Start () {
		start.Init(this);
		mid.Init(this);
		end.Init(this);
	}
	
	public void OnPointPositionChanged()
	{
		Bezier2Animatable.Data data = new Bezier2Animatable.Data() {
			start = Camera.main.ViewportToWorldPoint(start.transform.position),
			mid = Camera.main.ViewportToWorldPoint(mid.transform.position),
			end = Camera.main.ViewportToWorldPoint(end.transform.position)
		};
		Debug.Log("bezier: start " + data.start + " mid " + data.mid + " end " + data.end);
	}
}
