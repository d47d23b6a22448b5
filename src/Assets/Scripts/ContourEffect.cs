/*
 * Moves this object clockwise around a rectangle centred on a parent transform, at a constant
 * speed and one unit nearer the camera in z. Init stores the settings and must run before Emit,
 * because Emit, the corner properties and Update all read them. Emit works out how long each side
 * takes, puts the object on its start corner and turns on stepping. Update then walks it side by
 * side until Duration has passed, and then destroys the object.
 */
using UnityEngine;

/// <summary>
/// Width and Height are the full extents of the rectangle; the corner properties offset the parent
/// by half of each.
/// </summary>
public class Size {
	public float Width{get;set;}
	public float Height{get;set;}
}

public class ContourEffect : MonoBehaviour, IEffect<ContourEffect.ContourInitData> {

	public enum StartPosition{
		UpperLeft,
		LowerLeft,
		LowerRight,
		UpperRight
	}

	/// <summary>
	/// Period is the time one full loop of the rectangle takes. Duration is the total lifetime
	/// before the object is destroyed.
	/// </summary>
	public class ContourInitData{
		public Transform Parent {get;set;}
		public Size Size {get;set;}
		public float Duration {get;set;}
		public StartPosition StartPosition {get;set;}
		public float Period {get;set;}
	}

	bool emitStarted = false;

	float hTime = 0.0f;
	float vTime = 0.0f;
	float timer = 0.0f;
	float globalTimer = 0.0f;

	StartPosition curPosition;

	ContourInitData data;

	public void Init(ContourInitData data){
		this.data = data;
	}

	/// <summary>
	/// Speed is set so that one loop takes Period. For example, Width 4, Height 2 and Period 6 give
	/// a perimeter of 12 and a speed of 2, so hTime is 2 and vTime is 1, and 2+1+2+1 = 6.
	/// </summary>
	public void Emit(){
		var perimeter = 2 * (data.Size.Width + data.Size.Height);
		var velocity = perimeter / data.Period;
		hTime = data.Size.Width / velocity;
		vTime = data.Size.Height / velocity;

		timer = 0;
		SetToStart ();
		curPosition = data.StartPosition;
		globalTimer = 0;
		emitStarted = true;
	}

	void SetToStart(){
		switch (data.StartPosition) {
		case StartPosition.LowerLeft:
			transform.position = LOWER_LEFT;
		break;

		case StartPosition.LowerRight:
			transform.position = LOWER_RIGHT;
		break;

		case StartPosition.UpperLeft:
			transform.position = UPPER_LEFT;
		break;

		case StartPosition.UpperRight:
			transform.position = UPPER_RIGHT;
		break;
		}
	}

	/// <summary>
	/// Each corner is recomputed from the parent's current position, so a parent that moves carries
	/// the path with it.
	/// </summary>
	public Vector3 UPPER_LEFT{ get { 
			return new Vector3 (data.Parent.position.x - data.Size.Width / 2, data.Parent.position.y + data.Size.Height / 2, data.Parent.position.z - 1);
		} }

	public Vector3 LOWER_LEFT{ get { 
			return new Vector3 (data.Parent.position.x - data.Size.Width / 2, data.Parent.position.y - data.Size.Height / 2, data.Parent.position.z - 1);
		} }

	public Vector3 LOWER_RIGHT{ get { 
			return new Vector3 (data.Parent.position.x + data.Size.Width / 2, data.Parent.position.y - data.Size.Height / 2, data.Parent.position.z - 1);
		} }

	public Vector3 UPPER_RIGHT{ get { 
			return new Vector3 (data.Parent.position.x + data.Size.Width / 2, data.Parent.position.y + data.Size.Height / 2, data.Parent.position.z - 1);
		} }

	void Update(){

		if(emitStarted){
			globalTimer += Time.deltaTime;
			timer += Time.deltaTime;
			var nTimer = 0.0f;

			// The legs run UpperRight to LowerRight to LowerLeft to UpperLeft and back to
			// UpperRight. When a leg ends, the object snaps to its end corner and timer restarts
			// at zero, dropping any overshoot.
			switch(curPosition){
				case StartPosition.UpperRight:
					nTimer = timer / vTime;
					if(nTimer >= 1){
						transform.position = LOWER_RIGHT;
						curPosition = StartPosition.LowerRight;
						timer = 0;
					}else{
						SetCurPosition(UPPER_RIGHT, LOWER_RIGHT, nTimer);
					}
				break;

				case StartPosition.LowerRight:
					nTimer = timer / hTime;
					if(nTimer >= 1){
						transform.position = LOWER_LEFT;
						curPosition = StartPosition.LowerLeft;
						timer = 0;
					}else{
						SetCurPosition(LOWER_RIGHT, LOWER_LEFT, nTimer);
					}
				break;

				case StartPosition.LowerLeft:
					nTimer = timer / vTime;
					if(nTimer >= 1){
						transform.position = UPPER_LEFT;
						curPosition = StartPosition.UpperLeft;
						timer = 0;
					}else{
						SetCurPosition(LOWER_LEFT, UPPER_LEFT, nTimer);
					}
				break;

				case StartPosition.UpperLeft:
					nTimer = timer / hTime;
					if(nTimer >= 1){
						transform.position = UPPER_RIGHT;
						curPosition = StartPosition.UpperRight;
						timer = 0;
					}else{
						SetCurPosition(UPPER_LEFT, UPPER_RIGHT, nTimer);
					}
				break;
			}

			// Duration is checked after the move, so the last frame still updates position before
			// the destroy.
			if(globalTimer >= data.Duration){

				emitStarted = false;
				Destroy(gameObject);
			}

		}
	}

	void SetCurPosition(Vector3 start, Vector3 end, float nTimer){
		transform.position = Vector3.Lerp (start, end, nTimer);
	}

	/// <summary>
	/// Disabling the component also removes the whole object.
	/// </summary>
	void OnDisable (){
		Destroy (gameObject);
	}
	
}
