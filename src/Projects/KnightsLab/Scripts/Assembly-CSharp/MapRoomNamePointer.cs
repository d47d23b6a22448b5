/*
 * Map marker for one location. It shows the location's name, a lock texture while the player has
 * not opened it, and a row of icons for the enemies affecting it, and a tap opens the enter-room
 * panel. Setup waits for the first Update, which calls Init. Init registers the room-state, touch
 * and enemy-killed callbacks and starts a jump animation. Each killed enemy calls Reinit to
 * rebuild the icons. debuffIcons keeps the created icons so ClearIcons can destroy them before
 * each rebuild.
 */
using System;
using System.Collections;
using Veltafen.Data;
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen {
  [RequireComponent(typeof(BoxCollider))]
  [RequireComponent(typeof(EnemyKilledHandler))]
  [RequireComponent(typeof(InputHandler))]
  [AddComponentMenu("Game/Objects/Map Room Name Pointer")]
  public class MapRoomNamePointer : MonoBehaviour {
    /// <summary>
    /// Horizontal gap between icons in local units: icon i sits at startDebuffIconPosition.x + i *
    /// 75, so the third icon (i = 2) is at x + 150.
    /// </summary>
    private const float ICON_SPACE = 75f;
    
    [SerializeField]
    private int locationId;
    [SerializeField]
    private SpriteText locationNameText;
    [SerializeField]
    private Vector3 startDebuffIconPosition;
    [SerializeField]
    private SpriteBase lockTex;

    private bool initialized = false;
    private List<GameObject> debuffIcons = new List<GameObject>();

    /// <summary>
    /// Receives changes for every room and reacts only to this location. The state argument is not
    /// read; openness is asked again from the player locations manager.
    /// </summary>
    void OnRoomStateChanged(int rid, bool state) {
      if (rid == locationId) {
        if (Game.GetPlayerLocationsManager().IsOpened(locationId)) {
          lockTex.SetTex(TexturesHolder.GetTransparentTexture());
        } else {
          lockTex.SetTex(TexturesHolder.GetLockTexture());
          // The 19.1 offset is added to the label's current position rather than set to a fixed
          // value.
          locationNameText.transform.localPosition = new Vector3(
            locationNameText.transform.localPosition.x + 19.1f,
            locationNameText.transform.localPosition.y,
            locationNameText.transform.localPosition.z);
        }
      }
    }

    private void Init() {
      if (Game.GetPlayerLocationsManager().IsOpened(locationId)) {
        lockTex.SetTex(TexturesHolder.GetTransparentTexture());
      } else {
        lockTex.SetTex(TexturesHolder.GetLockTexture());
        locationNameText.transform.localPosition = new Vector3(
        locationNameText.transform.localPosition.x + 19.1f,
        locationNameText.transform.localPosition.y,
        locationNameText.transform.localPosition.z);
      }

      GetComponent<RoomStateChangedHandler>().RegisterAction(OnRoomStateChanged);

      EnemyManager enemyManager = Singleton<EnemyManager>.GetSingleton(false);
      // Without an EnemyManager only the lock texture and the room-state callback are set up: no
      // name, icons, touch, enemy-killed handling or animation.
      if (enemyManager) {
        ClearIcons();
        
        Location loc = Res.GetLocationManager().GetLocation(locationId);
        List<ActiveEnemy> enemies = enemyManager.GetEnemiesWhichAffectOnLocation(locationId);

        locationNameText.Text = loc.GetName();
        for(int i = 0; i < enemies.Count; i++) {
          float px = startDebuffIconPosition.x + (i * ICON_SPACE);
          float py = startDebuffIconPosition.y;
          float pz = startDebuffIconPosition.z;

          DataResources.EnemyData data = Res.GetNpcResourceManager().GetEnemy(enemies[i].EnemyId);

          // Created at the origin, then parented and placed in local space, so the final position
          // is relative to this marker. It takes this marker's layer.
          GameObject icon = ObjectUtils.CreateGameObject(PrefabsHolder.GetEmptySpritePrefab(), 0f, 0f, 0f);
          SpriteBase sb = icon.GetComponent<SpriteBase>();
          sb.SetSize(72, 72);
          sb.SetTex(data.GetRoomNameTexture());
          icon.transform.parent = transform;
          icon.layer = gameObject.layer;
          icon.transform.localPosition = new Vector3(px, py, pz);
          debuffIcons.Add(icon);
        }
        
        GetComponent<InputHandler>().RegisterAction(OnTouch);
        GetComponent<EnemyKilledHandler>().RegisterAction(OnKilledEnemy);
        StartCoroutine(CorAnimate());
      } else {
        Debug.LogError("Enemy Manager not founded");
      }
    }

    /// <summary>
    /// Unlike Init, this neither moves the label nor checks that an EnemyManager exists.
    /// </summary>
    private void Reinit() {
      if (Game.GetPlayerLocationsManager().IsOpened(locationId)) {
        lockTex.SetTex(TexturesHolder.GetTransparentTexture());
      } else {
        lockTex.SetTex(TexturesHolder.GetLockTexture());
      }

      ClearIcons();

      Location loc = Res.GetLocationManager().GetLocation(locationId);
      List<ActiveEnemy> enemies = Singleton<EnemyManager>.GetSingleton(false).GetEnemiesWhichAffectOnLocation(locationId);

      locationNameText.Text = loc.GetName();
      
      for (int i = 0; i < enemies.Count; i++) {
        float px = startDebuffIconPosition.x + (i * ICON_SPACE);
        float py = startDebuffIconPosition.y;
        float pz = startDebuffIconPosition.z;

        DataResources.EnemyData data = Res.GetNpcResourceManager().GetEnemy(enemies[i].EnemyId);

        GameObject icon = ObjectUtils.CreateGameObject(PrefabsHolder.GetEmptySpritePrefab(), 0f, 0f, 0f);
        SpriteBase sb = icon.GetComponent<SpriteBase>();
        sb.SetSize(72, 72);
        sb.SetTex(data.GetRoomNameTexture());
        icon.transform.parent = transform;
        icon.layer = gameObject.layer;
        icon.transform.localPosition = new Vector3(px, py, pz);
        print("enemy added to list");
        debuffIcons.Add(icon);
      }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, and the list is replaced with a new empty one.
    /// </summary>
    private void ClearIcons() {
      foreach (GameObject icon in debuffIcons) {
        print("destroy icon");
        Destroy(icon);
      }
      debuffIcons = new List<GameObject>();
    }

    /// <summary>
    /// The name check makes a tap count only when the pinch-camera raycast hit an object with this
    /// marker's name.
    /// </summary>
    void OnTouch(Vector2 pos) {
      if (SceneUtils.PinchCameraRaycastName(pos) != name) {
        return;
      }
      if (Game.GetGameState().IsInputLocked()) {
        return;
      }
      if (Game.GetWindowState().ExistWindows()) {
        return;
      }

      List<RecordData> records = NetworkSystem.Instance.GetRecordsManager().GetRecords(locationId);
      EnterRoomPanel.InitData data = new EnterRoomPanel.InitData() {
        LocationId = locationId,
        Records = records
      };
      EnterRoomPanel.Create(data);
    }

    /// <summary>
    /// enemyId is not used; the icons are rebuilt from the enemy manager's current list.
    /// </summary>
    void OnKilledEnemy(string enemyId) {
      print("reinit called");
      Reinit();
    }

    /// <summary>
    /// The initialized flag makes Init run exactly once, on the first frame this component updates.
    /// </summary>
    void Update() {
      if (!initialized) {
        initialized = true;
        this.Init();
      }
    }

    void OnDrawGizmos() {
      Gizmos.color = Color.red;
      Gizmos.DrawSphere(transform.TransformPoint(startDebuffIconPosition), 6f);
    }

    /// <summary>
    /// Builds a legacy "Jump" clip from the position held when the coroutine starts: x and z stay
    /// fixed, y rises by 30 at 0.3 s and returns at 0.6 s. Any existing "Jump" clip is removed
    /// first so the new one replaces it.
    /// </summary>
    private IEnumerator CorAnimate() {
      if (!GetComponent<Animation>()) {
        gameObject.AddComponent<Animation>();
      }
      
      AnimationClip clip = GetComponent<Animation>().GetClip("Jump");
      if (clip) {
        GetComponent<Animation>().RemoveClip(clip);
      }
      
      Keyframe[] xFrames = new Keyframe[] {
        new Keyframe(0, transform.localPosition.x),
        new Keyframe(0.3f, transform.localPosition.x),
        new Keyframe(0.6f, transform.localPosition.x)
      };
      
      Keyframe[] yFrames = new Keyframe[] {
        new Keyframe(0f, transform.localPosition.y),
        new Keyframe(0.3f, transform.localPosition.y + 30f),
        new Keyframe(0.6f, transform.localPosition.y)
      };
      
      Keyframe[] zFrames = new Keyframe[] {
        new Keyframe(0f, transform.localPosition.z),
        new Keyframe(0.3f, transform.localPosition.z),
        new Keyframe(0.6f, transform.localPosition.z)
      };

      AnimationCurve xc = new AnimationCurve(xFrames);
      AnimationCurve yc = new AnimationCurve(yFrames);
      AnimationCurve zc = new AnimationCurve(zFrames);

      AnimationClip nclip = new AnimationClip();
      // The legacy Animation component plays only clips marked legacy.
      nclip.legacy = true;
      nclip.SetCurves(typeof(Transform), 
        new string[] { "localPosition.x", "localPosition.y", "localPosition.z" }, new AnimationCurve[] { xc, yc, zc});
      GetComponent<Animation>().AddClip(nclip, "Jump");
      
      while(true) {
        // Random.value lies in [0, 1], so the jump replays every 10 to 40 seconds for as long as
        // the object lives.
        yield return new WaitForSeconds(10f + UnityEngine.Random.value * 30f);
        GetComponent<Animation>().Play("Jump");
      }
    }
  }
}
