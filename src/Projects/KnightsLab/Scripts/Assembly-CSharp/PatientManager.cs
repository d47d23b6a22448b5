/*
 * Keeps the list of waiting patients as save data and rebuilds their clickable icons after each
 * scene load. On the map it may generate a patient in a hallway free of enemies, then creates an
 * icon for every patient. In a hallway it creates icons only for the patients of that room. Adding
 * or removing a patient saves at once, and Load replaces the list and, on the map, rebuilds the
 * icons.
 */
using System.Collections.Generic;
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen {
  // the patients waiting in the hallways: at most one at a time, shown on the map's plan as EnemyManager shows the enemies
  [AddComponentMenu("Npc/Patient Manager")]
  public class PatientManager : Singleton<PatientManager>, ISaveableObject, ISaveable<PatientManager.SaveInfo> {
    public EnemyPlanMovingPath[] planMovingPaths;
    /// <summary>
    /// The chance in percent that a map load generates a patient; 30 means Random.value must be at
    /// most 0.3.
    /// </summary>
    public float patientProb = 30f;

    private List<SaveData> patients = new List<SaveData>();
    private List<GameObject> planIcons = new List<GameObject>();
    private GameObject planIconPrefab;

    /// <summary>
    /// The flag is static, so it outlives the instance. The first instance keeps itself across
    /// scene loads, and every later copy destroys itself in Awake.
    /// </summary>
    private static bool started = false;

    public class SaveInfo {
      public List<SaveData> patients;
    }

    public class SaveData {
      public string patient;
      public int room;
    }

    void Awake() {
      if (!started) {
        started = true;
        DontDestroyOnLoad(gameObject);
      } else {
        Destroy(gameObject);
      }
    }

    void OnLevelWasLoaded(int lvl) {
      // Nothing is placed until the game is initialized and the scene has a SceneManager.
      if (!Singleton<GameController>.GetSingleton().GameInitialized) {
        return;
      }
      if (SceneManager.GetSingleton() == null) {
        return;
      }
      if (SceneUtils.IsMap()) {
        GeneratePatientOnMap();
        CreateIcons();
      } else if (SceneUtils.IsHallway()) {
        // the patient waiting in this hallway: its icon stands where its prefab puts it (no plan here)
        planIcons = new List<GameObject>();
        foreach (SaveData p in patients.FindAll(s => s.room == SceneManager.GetSingleton().GetSceneId())) {
          CreateIcon(p);
        }
      }
    }

    public void GeneratePatientOnMap() {
      // Generation stops when quests may not be generated or when a patient already exists.
      if (!Game.GetManualManager().IsQuestsGenerationAllowed() || ExistPatient()) {
        return;
      }
      List<PatientData> patientsData = Res.GetNpcResourceManager().GetPatients();
      List<Location> free = new List<Location>();
      foreach (Location location in Res.GetLocationManager().GetLocationsOfType(LocationType.hallway)) {
        // A hallway counts as free only when no enemy occupies it.
        if (!Singleton<EnemyManager>.GetSingleton(false).ExistEnemy(location.GetId())) {
          free.Add(location);
        }
      }
      if (patientsData.Count > 0 && free.Count > 0 && Random.value <= patientProb / 100f) {
        PatientData p = patientsData[Utils.Random.Next() % patientsData.Count];
        int roomId = free[Utils.Random.Next() % free.Count].GetId();
        patients.Add(new SaveData() { patient = p.GetId(), room = roomId });
        Save();

        XCODE xcode = Singleton<XCODE>.GetSingleton(false);
        if (xcode) {
          xcode.SendPatientCreated(p.GetId());
        }
      }
    }

    public Vector3[] GetPlanPath(int roomId) {
      foreach (EnemyPlanMovingPath path in planMovingPaths) {
        if (path.roomId == roomId) {
          return path.positions;
        }
      }
      // A room with no configured path gets an empty array, never null.
      return new Vector3[0];
    }

    public bool ExistPatient(int roomId) {
      foreach (SaveData p in patients) {
        if (p.room == roomId) {
          return true;
        }
      }
      return false;
    }

    public bool ExistPatient() {
      return patients.Count > 0;
    }

    public void RemovePatient(string patientId, int roomId) {
      // Only entries that match both the patient id and the room are removed.
      patients.RemoveAll(p => p.patient == patientId && p.room == roomId);

      List<GameObject> rems = new List<GameObject>();
      foreach (GameObject go in planIcons) {
        // Icons that are already destroyed test false and are skipped.
        if (go && go.GetComponent<PatientPlanIcon>().GetRoomId() == roomId && go.GetComponent<PatientPlanIcon>().GetData().GetId() == patientId) {
          rems.Add(go);
        }
      }
      // Removal happens in a second loop because changing planIcons inside its own foreach would
      // throw.
      foreach (GameObject go in rems) {
        planIcons.Remove(go);
        Destroy(go);
      }
      Save();
    }

    private void CreateIcons() {
      planIcons = new List<GameObject>();
      foreach (SaveData p in patients) {
        CreateIcon(p);
      }
    }

    private void CreateIcon(SaveData p) {
      PatientData data = Res.GetNpcResourceManager().GetPatients().Find(d => d.GetId() == p.patient);
      Utils.LoadPrefab(ref planIconPrefab, "Prefabs/PatientPlanIcon");
      GameObject go = (GameObject)Instantiate(planIconPrefab);
      // Each icon is put on the Pinch layer and given a collider and an input handler, then told
      // its patient data and room.
      go.layer = LayerMask.NameToLayer("Pinch");
      go.AddComponent<BoxCollider>();
      go.AddComponent<InputHandler>();
      go.AddComponent<PatientPlanIcon>().Init(data, p.room);
      planIcons.Add(go);
    }

    #region ISaveable implementation

    public SaveInfo GetSaveable() {
      // The save info shares the live list rather than a copy.
      return new SaveInfo() { patients = patients };
    }

    public void Save() {
      SaveManager.Save(this);
    }

    public void Load() {
      SaveInfo saveInfo = SaveManager.Load(this);
      // Missing save data, or data without a list, leaves an empty list.
      patients = saveInfo != null && saveInfo.patients != null ? saveInfo.patients : new List<SaveData>();
      if (SceneManager.GetSingleton() != null && SceneUtils.IsMap()) {
        // Existing icons are destroyed before the rebuild, so no patient gets two icons.
        foreach (GameObject go in planIcons) {
          Destroy(go);
        }
        CreateIcons();
      }
    }

    public string GetSaveKey() {
      return "PATIENTS_KEY";
    }

    #endregion
  }
}
