/*
 * Drives pinch-zoom and one-finger panning of the PinchCamera's orthographic camera, kept as one
 * persistent instance across scenes. Update acts only once the game is initialized and outside the
 * map, using Zoom for two or more touches and Move for one. Zoom keeps the orthographic size
 * between 383 and 766. Offset pushes the camera back so its view stays inside (-1024,-768) to
 * (1024,768). Panning needs the camera zoomed in, and input is switched off while any window is
 * open.
 */
using UnityEngine;

namespace Veltafen
{
	public class PinchManager : Singleton<PinchManager> {
		float speedMoveCamera;
		int cleanInput; // Не удалять эту переменную. В определённый момент она используется.
		Vector3 LEFT_DOWN = new Vector3(-1024, -768, 0);
		Vector3 UPPER_RIGHT = new Vector3(1024, 768, 0);
		bool zoomed = false;
		bool moved = false;
		bool pinched = false;
		bool pinchEnabled = true;
		
		float MAX_CAMERA_SIZE = 383 * 2;
		float MIN_CAMERA_SIZE = 383;
		float speed_zoom = 2.5f;
		float speed_move = 2f;

		/// <summary>
		/// Static, so the first instance to run Awake keeps itself across scene loads and any later
		/// instance destroys itself.
		/// </summary>
		static bool started = false;

		public bool Moved{
			get{
				return moved;
			}
		}

		void Awake()
		{
			if(started == false)
			{
				started = true;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
				return;
			}
		}
		
		public void DisablePinch()
		{
			pinchEnabled = false;
			PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize = MAX_CAMERA_SIZE;
			PinchCamera.GetSingleton(false).transform.position = new Vector3(0, 0, -500);
		}
		
		public void ResetPinchCamera()
		{
			PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize = MAX_CAMERA_SIZE;
			PinchCamera.GetSingleton(false).transform.position = new Vector3(0, 0, -500);
		}
		
		public void EnablePinch()
		{
			pinchEnabled = true;
		}
		
		void Update()
		{
			if(GameController.GetSingleton(false) && GameController.GetSingleton(false).GameInitialized 
			   && SceneManager.GetSingleton(false) && !SceneUtils.IsMap())
			{
				if(pinchEnabled)
				{
					if(Input.touchCount >= 2)
					{
						Zoom();
					}
					else if(Input.touchCount == 1)
					{
						Move();	
					}
				}

			
				if(Mathf.RoundToInt(PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize) < 
						Mathf.RoundToInt(MAX_CAMERA_SIZE)) zoomed = true;
				else zoomed = false;
		
				// Recomputed on every qualifying frame, so a DisablePinch or EnablePinch call
				// holds only until this line next runs.
				if(Game.GetWindowState().ExistWindows())
				{
					pinchEnabled = false;
				}
				else
				{
					pinchEnabled = true;
				}
			}
		}
		
		void Zoom()
		{
			cleanInput = 2;
			
			Touch t0 = Input.GetTouch(0);
			Touch t1 = Input.GetTouch(1);
			
			// Despite the names, oldPos is the current finger separation and newPos is the
			// separation one frame ago, rebuilt by subtracting each touch's deltaPosition.
			Vector2 oldPos = t0.position - t1.position;
			Vector2 newPos = t0.position - t0.deltaPosition - (t1.position - t1.deltaPosition);
			
			// Spreading the fingers from 100 to 110 pixels apart gives zCh = 10 × 2.5 = 25, which
			// shrinks the orthographic size by 25 and zooms in.
			float zCh = (oldPos.magnitude - newPos.magnitude) * speed_zoom;
			
			PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize -= zCh;
			
			if(PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize < MIN_CAMERA_SIZE)
				PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize = MIN_CAMERA_SIZE;
			// At full zoom-out the camera is recentred and pinched is cleared, which stops Move
			// from panning.
			if(PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize >= MAX_CAMERA_SIZE)
			{
				PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize = MAX_CAMERA_SIZE;
				PinchCamera.GetSingleton(false).transform.position = new Vector3(0, 0, -500);
				pinched = false;
			}
			else
			{
				Offset();
				refreshSpeedMove();
				pinched = true;
			}
		}
		
		Vector3 CLD ()
		{
			return PinchCamera.GetSingleton(false).GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0,0, 0));	
		}
		
		Vector3 CUR ()
		{
			return (PinchCamera.GetSingleton(false).GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1,1, 0)));
		}
		/// <summary>
		/// Compares the world-space corners of the view, from CLD and CUR, with the bounds and
		/// shifts the camera by each overshoot on x and y.
		/// </summary>
		void Offset ()
		{
			Vector3 cld = CLD();	
			Vector3 cur = CUR();
			if(cld.x < LEFT_DOWN.x)
			{
				PinchCamera.GetSingleton(false).transform.position += Vector3.right * Mathf.Abs(cld.x - LEFT_DOWN.x);
			}
			if(cur.x > UPPER_RIGHT.x)
			{
				PinchCamera.GetSingleton(false).transform.position -= Vector3.right * Mathf.Abs(cur.x - UPPER_RIGHT.x);
			}
			if(cld.y < LEFT_DOWN.y)
			{
				PinchCamera.GetSingleton(false).transform.position += Vector3.up * Mathf.Abs(cld.y - LEFT_DOWN.y);
			}
			if(cur.y > UPPER_RIGHT.y)
			{
				PinchCamera.GetSingleton(false).transform.position -= Vector3.up * Mathf.Abs(cur.y - UPPER_RIGHT.y);
			}
		}

		void PrintRect(string title, Vector3 ld, Vector3 ur)
		{
			print(string.Format(title + " : [l, r, d, u] = [{0}, {1}, {2}, {3}]", ld.x, ur.x, ld.y, ur.y));
		}
	
		void refreshSpeedMove()
		{
			// Scales pan speed with zoom: size 383 gives 2 × 766 / 383 = 4, and size 766 gives 2.
			speedMoveCamera = speed_move * MAX_CAMERA_SIZE / PinchCamera.GetSingleton(false).GetComponent<Camera>().orthographicSize;
		}
		
		void Move()
		{
			if(zoomed && pinched)
			{
				// The first qualifying touch frame only sets moved; the camera starts following on
				// the next frame.
				if(!moved)
				{
					Touch t = Input.GetTouch(0);
					if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || 
					   t.phase == TouchPhase.Moved) moved = true;
				}
				else
				{
					Touch t = Input.GetTouch(0);
					if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || 
					   t.phase == TouchPhase.Moved)
					{
						Debug.Log("Move");
						cleanInput = 1;
						// Moves the camera against the finger's delta, so the scene follows the
						// finger.
						PinchCamera.GetSingleton(false).transform.position += new Vector3(-t.deltaPosition.x, -t.deltaPosition.y, 0) 
							* speedMoveCamera;
						Offset();
					}
				}
			}
		}
	}
}
