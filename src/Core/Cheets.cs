/*
 * Debug overlay that persists across scenes once Start runs. Start stores the instance and copies
 * GameSettings.EnableCheets into a static flag. Each scene load picks a button set from the scene
 * id, and OnGUI draws that set while the flag is on. The main set grants level, health, gold and
 * silver, skips the tutorial or buys store item BP007; the search set calls Take on active
 * searchable objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen {
	/**
	 * Class which uses in test for quick get resource
	 * **/
	public class Cheets : MonoBehaviour {
		private static bool enable;
		public static Cheets instance = null;
		/// <summary>
		/// Stays 0 until a listed scene loads, and OnGUI draws nothing for 0; an unlisted scene id
		/// keeps the previous set.
		/// </summary>
		private int typeCheets;
		public void Start() {
			instance =this;
			DontDestroyOnLoad(gameObject);
			Init();
		}

		public void Init (){
			if (GameSettings.EnableCheets) {
				enable = true;
			}else{
				enable = false;
			}
		}

		/// <summary>
		/// Ids 1, 2, 3, 5, 8 and 15 pick the main set, and 4, 6, 7, 9, 12, 13 and 14 pick the
		/// search set; nothing changes if no SceneManager exists.
		/// </summary>
		void OnLevelWasLoaded() {
			if (SceneManager.GetSingleton(false)){

				// определяем какой type чити включить
				if (SceneManager.GetSingleton(false).GetSceneId() == 1 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 2 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 3 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 5 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 8 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 15){ 
					typeCheets = 1;
				}
				if (SceneManager.GetSingleton(false).GetSceneId() == 4 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 6 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 7 ||
				    SceneManager.GetSingleton(false).GetSceneId() == 9 ||
				    SceneManager.GetSingleton(false).GetSceneId() == 12 ||
				    SceneManager.GetSingleton(false).GetSceneId() == 13 || 
				    SceneManager.GetSingleton(false).GetSceneId() == 14){ 
					typeCheets = 2;
				}
			}
		}

		void OnGUI () {
			// The flag is copied once in Init, so a later change to GameSettings.EnableCheets has
			// no effect until Init runs again.
			if (enable) {
				switch(typeCheets) {
					case 1: 
						GUIMainScene();
						break;
					case 2: 
						GUISearchScene();
						break;
				}
			}
		}

		private void GUICommonScene() {
			if (GUI.Button(new Rect(20,60,120,40), "LogOut Facebook"))
				MIVIZA_API.SocialNetworkLogOut(MIVIZA.SocialNetwork.SOCIAL_NETWORK_SYSTEM.FACEBOOK);

			if (GUI.Button(new Rect(20,120,120,40), "LogIn Facebook"))
				MIVIZA_API.SocialNetworkLogIn(null, MIVIZA.SocialNetwork.SOCIAL_NETWORK_SYSTEM.FACEBOOK);
		}

		private void  GUIMainScene(){
			if(GUI.Button(new Rect(20,200,100,50),"Level Up")){
				// Adds one more than the gap to the next level's threshold: a threshold of 1200
				// with 1000 held gives neededExp 200, so 201 is added.
				int currentLevel = Game.GetPlayerStats().GetLevel();
				int neededExp = DataResources.Res.GetGamePlayResourceManager().GetExpForLevel(currentLevel+1) - Game.GetPlayerStats().GetExp();
				UnityEngine.MonoBehaviour.print(DataResources.Res.GetGamePlayResourceManager().GetExpForLevel(currentLevel+1));
				Game.GetPlayerStats().AddExp(neededExp+1, true);
			}
			
			if(GUI.Button(new Rect(20,260,100,50),"Add 100 Health")) {
				Game.GetPlayerStats().AddHealth(100);
			}
			
			if(GUI.Button(new Rect(20,320,100,50),"+ 1 000 dollars")) {
				Game.GetPlayerStats().AddGold(1000);
			}
			 
			if(GUI.Button(new Rect(20,400,100,50),"+ 10 000 coins")) {
				Game.GetPlayerStats().AddSilver(10000);
			}

			if(GUI.Button(new Rect(20,460,100,50),"Skip tutorial")) {
				Game.GetManualManager().SkipManual();
			}	
			 if(GUI.Button(new Rect(20,520,100,50),"Purchares Item")) {
			 	DollarStoreItem item = GameStoreManager.GetSingleton(false).GetDataById("BP007") as DollarStoreItem;
			 	GameStoreManager.GetSingleton(false).PurchaseItem(item);

			 }	
		}

		private void GUISearchScene() {
			if (GUI.Button(new Rect(0, 250, 100, 50), "Quick victory")) {
				List<SearchableObject> objs = 
						SearchManager.GetSingleton(false).GetActiveSearchableObjects(100);
				foreach (var so in objs) {
					so.Take ();
				}
			}	
		}
	}
}
