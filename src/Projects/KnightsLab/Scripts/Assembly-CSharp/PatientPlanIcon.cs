/*
 * Patient icon on the plan view. It loops along a room's path and leaves alternating footstep
 * objects behind it, and a tap opens a reward panel for the patient. Init must be called after
 * creation. It stores the patient and room, gets or adds a LoopByPathAnimatable, loads the two
 * step prefabs, and, when a PlanBackground exists, parents itself there, starts the loop and
 * starts CorSteps.
 */
using System;
using UnityEngine;
using System.Collections;

namespace Veltafen {
  public class PatientPlanIcon : MonoBehaviour, IPatientIcon {
    private DataResources.PatientData data;
    private int roomId;
    private GameObject[] stepPrefabs;
    private LoopByPathAnimatable loop;

    private void InitSteps() {
      GameObject blue = null;
      GameObject orange = null;
      Utils.LoadPrefab(ref blue, "Prefabs/Step1");
      Utils.LoadPrefab(ref orange, "Prefabs/Step2");
      stepPrefabs = new GameObject[] { blue, orange };
    }

    public void Init(DataResources.PatientData data, int roomId) {
      // A GUID suffix makes OnTouch's raycast-name comparison match only this instance when
      // several icons come from one prefab.
      name += Guid.NewGuid().ToString();
      this.data = data;
      this.roomId = roomId;
      
      loop = GetComponent<LoopByPathAnimatable>();
      if (!loop) {
        loop = gameObject.AddComponent<LoopByPathAnimatable>();
      }

      InitSteps();

      PlanBackground pb = Singleton<PlanBackground>.GetSingleton(false);
      // Without a PlanBackground the icon neither moves nor drops steps, but taps are still
      // registered.
      if (pb) {
        Vector3[] path = Singleton<PatientManager>.GetSingleton(false).GetPlanPath(roomId);
        transform.parent = pb.transform;
        // Passes one value of 8f for each path point.
        loop.Animate(path, GetArray(path.Length, 8f));
        StartCoroutine(CorSteps());
      }
      
      GetComponent<InputHandler>().RegisterAction(OnTouch);
    }

    /// <summary>
    /// Fills a new array with one value, for example GetArray(3, 8f) gives {8, 8, 8}.
    /// </summary>
    public float[] GetArray(int len, float initValue) {
      float[] res = new float[len];
      for (int i = 0; i < res.Length; i++) {
        res[i] = initValue;
      }
      return res;
    }

    public int GetRoomId() {
      return roomId;
    }

    public DataResources.PatientData GetData() {
      return data;
    }

    void OnTouch(Vector2 position) {
      if (Game.GetGameState().IsInputLocked()) {
        return;
      }
      if (SceneUtils.PinchCameraRaycastName(position) != name) {
        return;
      }
      if (Game.GetWindowState().ExistWindow(PatientRewardPanel.PANEL_NAME)) {
        return;
      }
      if (Game.GetWindowState().ExistWindows()) {
        return;
      }

      // The panel appears at the fixed world position (0, 120, -35), is filled with this patient
      // and room, and is then shown.
      GameObject obj = (GameObject)Instantiate(
        PrefabsHolder.GetPatientRewardPanelPrefab(),
        new Vector3(0f,
          120f,
          -35f
        ),
        Quaternion.identity
      );
      obj.GetComponent<PatientRewardPanel>().Init(new PatientRewardPanel.InitData() {
        Patient = data,
        RoomId = roomId
      });
      obj.GetComponent<PatientRewardPanel>().Show(null);
    }

    private IEnumerator CorSteps() {
      int index = 0;
      while(true) {
        // index cycles 0, 1, 0, 1 over the two step prefabs.
        if (index == stepPrefabs.Length) {
          index = 0;
        }
        GameObject obj = ObjectUtils.CreateGameObject(stepPrefabs[index], 0, 0, 100);
        obj.transform.parent = Singleton<PlanBackground>.GetSingleton(false).transform;
        // Each step is placed 50 units below the icon and 0.1 further along z, in the background's
        // local space.
        obj.transform.localPosition = transform.localPosition + Vector3.down * 50f + Vector3.forward * 0.1f;
        obj.layer = LayerMask.NameToLayer("Pinch");
        index++;

        // The room id picks StartStep's third argument and the wait before the next step. For
        // example, room 3 uses 6f and 2.5 s, and any unlisted room uses 2f and 1 s.
        if (roomId == 8) {
          obj.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4f);
          yield return new WaitForSeconds(1f);
        } else if (roomId == 1) {
          obj.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4f);
          yield return new WaitForSeconds(2f);
        } else if (roomId == 2) {
          obj.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4f);
          yield return new WaitForSeconds(1f);
        } else if (roomId == 5) {
          obj.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2f);
          yield return new WaitForSeconds(1f);
        } else if (roomId == 3) {
          obj.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 6f);
          yield return new WaitForSeconds(2.5f);
        } else {
          obj.GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2f);
          yield return new WaitForSeconds(1f);
        }
      }
    }
  }
}
