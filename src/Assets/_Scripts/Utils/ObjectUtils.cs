/*
 * Static helpers that start scene transitions and build common scene objects. Each loading method
 * records a previous-room id in the game state and bumps a hallway counter when the destination is
 * a hallway. It also picks a random tip once the game is initialized and passes the scene name,
 * previous-room id and tip to a newly instantiated LoadLevelPanel. LoadLevel and LoadPrevLevel do
 * nothing while a window is open or a LoadLevelPanel already exists, which keeps requests from
 * stacking; ReloadSelf removes all windows instead. The other methods create sprites, tool lights
 * and message boxes, or clear texts and button delegates.
 */
using UnityEngine;

using Veltafen.DataResources;

namespace Veltafen
{
public class ObjectUtils
{
   public ObjectUtils()
   {

   }

   /// <summary>
   /// Example: leaving a scene whose id maps to a loader location stores 1 as the previous room;
   /// leaving scene id 7 of any other type stores 7.
   /// </summary>
   public static void LoadLevel(string levelName)
   {
      Debug.Log("<color=red> ----- ----- ----- ----- ----- ----- ----- ----- " + levelName + " ----- ----- ----- ----- ----- ----- ----- ----- </color>");
      
      if(Game.GetWindowState().ExistWindows() == false)
      {
         LoadLevelPanel[] lvlPanels = SceneUtils.FindObjectsOfType<LoadLevelPanel>();
         
         
         // A LoadLevelPanel already in the scene means a load is under way, so a second request is
         // ignored.
         if(lvlPanels.Length == 0)
         {
            int currentID = Singleton<SceneManager>.GetSingleton(false).GetSceneId();
            LocationType currentType = Res.GetLocationManager().GetLocationType(currentID);

            if( currentType == LocationType.loader)
            {
               Game.GetGameState().SetPrevRoomId(1);
            }
            else
            {
               Game.GetGameState().SetPrevRoomId(currentID);
            }
            
            // The panel only gets its scene name, previous-room id and tip through the Load call
            // at the end of this block.
            GameObject obj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetLoadLevelPanelPrefab(), StandardPositions.LAYER_MAX, Quaternion.identity);

            if(Res.GetLocationManager() != null)
            {
               // The scene name is turned into a location id because SetHallwayWalkCounter looks
               // locations up by id.
               int nextRoomID = Res.GetLocationManager().GetLocationId(levelName);
               SetHallwayWalkCounter(nextRoomID);
            }

            // The tip stays empty unless the game is initialized, so Load always receives a
            // string.
            string randTip = string.Empty;
            if(Game.Initialized())
            {
               randTip = Game.GetTipsManager().GetRandomTip();
            }
            
            Debug.Log("ObjectUtils : Load Level : Location name = " + levelName + " Prev level id = "  + Game.GetGameState().GetPrevRoomId() + " Tips = " + randTip);
            obj.GetComponent<LoadLevelPanel>().Load(levelName,Game.GetGameState().GetPrevRoomId(),true, randTip);
         }
      }
   }

   /// <summary>
   /// Increments AC_HALLWAY_COUNTER by one only when the location manager, the target location and
   /// the counter manager all exist and the location is a hallway; otherwise it does nothing.
   /// </summary>
   private static void SetHallwayWalkCounter(int nextRoomId)
   {
      if(Res.GetLocationManager() != null)
      {
         Location nextLocation = Res.GetLocationManager().GetLocation(nextRoomId);

         if(nextLocation != null)
         {
            if(Game.GetGameCountersManager() != null)
            {
               if(nextLocation.GetLocationType() == LocationType.hallway)
               {
                  Game.GetGameCountersManager().IncreaseCounter("AC_HALLWAY_COUNTER",1);
               }
            }
         }
      }
   }

   /// <summary>
   /// Reloads the current scene by looking up its location's scene name, and passes the stored
   /// previous-room id unchanged, so back-navigation still points where it did before the reload.
   /// </summary>
   public static void ReloadSelf()
   {
      Game.GetWindowState().RemoveAllWindows();

      int currentID = Singleton<SceneManager>.GetSingleton(false).GetSceneId();
      Location currentLocation = Res.GetLocationManager().GetLocation(currentID);
      string levelName = currentLocation.GetScene();
      GameObject obj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetLoadLevelPanelPrefab(), StandardPositions.LAYER_MAX, Quaternion.identity);

      string randTip = string.Empty;
      if(Game.Initialized())
      {
         randTip = Game.GetTipsManager().GetRandomTip();
      }

      obj.GetComponent<LoadLevelPanel>().Load(levelName,Game.GetGameState().GetPrevRoomId(),true, randTip);
   }
   
   /// <summary>
   /// Goes back to the stored previous room and makes the current scene the new previous one.
   /// Example: current 5, previous 3 loads the scene for 3 and stores 5, so a second call returns
   /// to 5.
   /// </summary>
   public static void LoadPrevLevel()
   {
      if(Game.GetWindowState().ExistWindows() == false)
      {
         LoadLevelPanel[] lvlPanels = SceneUtils.FindObjectsOfType<LoadLevelPanel>();
         
         if(lvlPanels.Length == 0)
         {
            int currentID = Singleton<SceneManager>.GetSingleton(false).GetSceneId();

            // When the stored previous id equals the current scene, going back would reload the
            // same room, so 15 is used as the target instead.
            if(currentID == Game.GetGameState().GetPrevRoomId())
            {
               Game.GetGameState().SetPrevRoomId(15);
            }
            int prevLocID = Game.GetGameState().GetPrevRoomId();
            // This overwrite must follow the read into prevLocID; swapping the two lines would
            // lose the target room.
            Game.GetGameState().SetPrevRoomId(Singleton<SceneManager>.GetSingleton(false).GetSceneId());
            string prevLevelName = Res.GetLocationManager().GetScene(prevLocID);

            GameObject obj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetLoadLevelPanelPrefab(), StandardPositions.LAYER_MAX, Quaternion.identity);
            
            if(Res.GetLocationManager() != null)
            {
               int nextRoomID = Res.GetLocationManager().GetLocationId(prevLevelName);
               SetHallwayWalkCounter(nextRoomID);
            }
            
            
            string randTip = string.Empty;
            if(Game.Initialized())
            {
               randTip = Game.GetTipsManager().GetRandomTip();
            }
            obj.GetComponent<LoadLevelPanel>().Load(prevLevelName,Game.GetGameState().GetPrevRoomId(),true, randTip);
         }
      }
   }

   /// <summary>
   /// Blanks each text by setting it to a single space; an empty params call does nothing.
   /// </summary>
   public static void SetEmptySpriteTexts(params SpriteText[] texts)
   {
      for(int i = 0; i < texts.Length; i++)
      {
         texts[i].Text = " ";
      }
   }

   /// <summary>
   /// Removing the value-changed delegate stops each button from calling back when its value
   /// changes.
   /// </summary>
   public static void SetNullButtons(params UIButton[] btns)
   {
      for(int i = 0; i < btns.Length; i++)
      {
         btns[i].SetValueChangedDelegate(null);
      }
   }

   /// <summary>
   /// Spawns with identity rotation; the Vector3 overload below forwards here component by
   /// component.
   /// </summary>
   public static GameObject CreateGameObject(GameObject prefab, float x, float y, float z)
   {
      GameObject obj = (GameObject)GameObject.Instantiate(prefab, new Vector3(x,y,z), Quaternion.identity);

      return obj;
   }

   public static GameObject CreateGameObject(GameObject prefab, Vector3 position)
   {
      return CreateGameObject(prefab, position.x, position.y, position.z);
   }

   /// <summary>
   /// Sizes the sprite to the texture's pixel dimensions, so a 256x128 texture gives a 256x128
   /// sprite; the overload below takes an explicit size instead.
   /// </summary>
   public static GameObject CreateSpriteWithTexture(Texture2D texture, Vector3 position)
   {
      GameObject obj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetEmptySpritePrefab(), position, Quaternion.identity);

      float size_x = ((Texture)texture).width;
      float size_y = ((Texture)texture).height;
      
      obj.GetComponent<SpriteBase>().SetSize(size_x, size_y);
      obj.GetComponent<SpriteBase>().SetTex(texture);

      return obj;
   }

   public static GameObject CreateSpriteWithTexture(Texture2D texture, Vector3 position, Vector2 size)
   {
      GameObject obj = (GameObject)GameObject.Instantiate(PrefabsHolder.GetEmptySpritePrefab(), position, Quaternion.identity);
      
      obj.GetComponent<SpriteBase>().SetSize(size.x, size.y);
      obj.GetComponent<SpriteBase>().SetTex(texture);
      
      return obj;
   }

   public static void CreateLightAboveTarget(Transform target, int lightId)
   {
      // Subtracting Vector3.forward * 0.5 places the light 0.5 units toward negative z from the
      // target.
      GameObject lightObj = (GameObject)GameObject.Instantiate(ToolLight.GetPrefab(), target.transform.position - Vector3.forward * 0.5f, Quaternion.identity);
      lightObj.GetComponent<ToolLight>().Init(lightId);
   }

   public static void DeleteToolLights()
   {
      // Unity's implicit bool conversion is false for a missing or destroyed SearchManager, so the
      // timer reset is skipped then.
      if(Singleton<SearchManager>.GetSingleton(false))
      {
         Singleton<SearchManager>.GetSingleton(false).ResetToolLightTimer();
      }
      var lights = SceneUtils.FindObjectsOfType<ToolLight>();
      foreach(var light in lights)
      {
         GameObject.Destroy(light.gameObject);
      }
   }

   /// <summary>
   /// Keeps the first object alive across scene loads and destroys every later one. The caller owns
   /// the created flag: the first call sets it, persists obj and returns true, while each later
   /// call destroys obj and returns false.
   /// </summary>
   public static bool MakePersistent(GameObject obj, ref bool created)
   {
      if(created == false)
      {
         created = true;
         GameObject.DontDestroyOnLoad(obj);
         return true;
      }
      else
      {
         GameObject.Destroy(obj);
      }

      return false;
   }

   /// <summary>
   /// Shows a message box with a single close button that has no action attached.
   /// </summary>
   public static void ShowInternetConnectionError()
   {
      MessageBoxPanel.Data messageBoxData = new MessageBoxPanel.Data
      {
         Message = Localization.GetText("verify_internet_connection"),
         PositiveButtonTitle = Localization.GetText("btn_close"),
         PositiveButtonAction = null
      };
      
      MessageBoxPanel.Create(messageBoxData);
   }
   
   /// <summary>
   /// Same single-button message box, with the full-health message and an OK button.
   /// </summary>
   public static void CreateFullHealthMsg()
   {

      MessageBoxPanel.Data messageBoxData = new MessageBoxPanel.Data
      {
         Message = Localization.GetText("s6_msg_full_health"),
         PositiveButtonTitle = Localization.GetText("s6_btn_ok"),
         PositiveButtonAction = null
      };
      
      MessageBoxPanel.Create(messageBoxData);
   }
}

}
