/*
 * A debug button that moves obj's SOPathObject from a random point to a fixed end point over 1
 * second.
 */
using UnityEngine;

namespace Veltafen
{
	public class TestSOPathObject : MonoBehaviour 
	{
		public GameObject obj = null;
		
		private Vector3 end = new Vector3(-700, -600, -50);
		
		private void OnGUI()
		{
			if( GUI.Button(new Rect(10, 10, 200, 30), "SO Path ") )
			{
				float x = Utils.RandBetween(-1024f, 1024f);
				float y = Utils.RandBetween(-768f, 768f);
				
				Vector3 start = new Vector3(x, y, -50);
				
				// obj must be assigned and must carry an SOPathObject.
				obj.GetComponent<SOPathObject>().Move(start, end, 1, null);
			}
		}
	}
}
