/*
 * A single-instance debug window that survives scene loads. It starts as an "open" button. Once
 * opened, its draggable window toggles the game mode between normal and nightmare, adds 100 gold,
 * or closes.
 */
using UnityEngine;

namespace Veltafen
{
	public class TestWindow : MonoBehaviour 
	{
		public UnityEngine.GUISkin skin;
		
		int selected = 0;
		/// <summary>
		/// Static, so the open state is shared by all instances and survives scene reloads.
		/// </summary>
		static bool opened = false;
		
		Vector2 scrollPos = Vector2.zero;
		Vector2 scrollPos2 = Vector2.zero;
		
		string sLog = string.Empty;
		
		Rect wndRect = new Rect(40, 40, 600, 600);
		
		static bool started = false;
		
		void Awake ()
		{
			// The first instance keeps itself across scene loads; any later instance, such as one
			// in a reloaded scene, destroys itself.
			if(!started)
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
		
		void OnGUI () 
		{
		      GUI.skin = skin;
		      if (!opened) 
			  {
		            if (GUI.Button(new Rect(0,0, 200, 40), "open"))
		            {
						opened = true;
					}
					
		            return;
		         }
		
		      // GUI.Window returns the rect as moved by GUI.DragWindow, so storing it keeps the
		      // dragged position.
		      wndRect = GUI.Window(1, wndRect, DoWindow, string.Empty);
		}
		
		void DoWindow(int wnd)
		{		
		      if (GUI.Button(new Rect(10, 20, 200, 40), "Normal<=>Nightmare"))
		      {
		         if (Game.GetGameState().GetGameMode() == GameMode.normal)
		            Game.GetGameState().SetGameMode(GameMode.nightmare);
		         else
		            Game.GetGameState().SetGameMode(GameMode.normal);
		      }
		
		     if (GUI.Button(new Rect(10, 70, 200, 40), "Add 100 Buxes"))
		     {
				Game.GetPlayerStats().AddGold(100);
			 }
		
		      if (GUI.Button(new Rect(350, 520, 200, 40), "Close"))
		            opened = false;
		 
		
			  // Called last with no rect, so the whole window acts as the drag handle, while the
			  // buttons drawn above still get their clicks.
			  GUI.DragWindow();
		}
		
		private void AddLine(string line)
		{
			sLog += System.Environment.NewLine + line;
		}
	
	}
}
