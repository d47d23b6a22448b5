/*
 * Shows a one-time reward popup for a helped patient. Init rolls whether experience and silver are
 * granted and fills the labels. Show raises a dark backdrop and plays the bring-in transition. The
 * take button grants the rolled rewards, updates patient, counter and quest state, then calls
 * Hide. When the dismiss transition ends, Hide unregisters the window, removes the backdrop and
 * destroys the object, and OnDestroy then drops the control references and unloads the prefab.
 */
using System;
using UnityEngine;
using Veltafen.Quests;
using Veltafen.Network;

namespace Veltafen {
  [RequireComponent(typeof(UIPanel))]
  [AddComponentMenu("Npc/Patient Reward Panel")]
  public class PatientRewardPanel : Singleton<PatientRewardPanel>, IPanel, IGameObject, IHudPanel<PatientRewardPanel.InitData> {
    public const string PANEL_NAME = "PATIENT_REWARD_PANEL";
    
    public Controls controls;
    private InitData initData;
    /// <summary>
    /// Backdrop created in Show and destroyed only when the hide transition ends.
    /// </summary>
    private DarkTextureManager dark = new DarkTextureManager();

    public void Init(InitData initData) {
      this.initData = initData;
      controls.Init(initData, this);
    }

    public void Show(Action completeAction) {
      dark.Create(new Vector3(0, 0, -34f));
      Game.GetWindowState().AddWindow(PANEL_NAME);
      // The temporary delegate is added before StartTransition so it runs when the bring-in
      // transition finishes; a null completeAction is skipped.
      GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
        if (completeAction != null) {
          completeAction();
        }  
      });
      
      SoundManager soundManager = Singleton<SoundManager>.GetSingleton(false);
      if (soundManager) {
        soundManager.PlayWindowAppear();
      }
      
      GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction) {
      // Cleanup waits for the dismiss transition. Window removal, backdrop destruction and the
      // callback, which receives null, all run before the object is destroyed.
      GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
        Game.GetWindowState().RemoveWindow(PANEL_NAME);
        dark.Destroy();
        if (completeAction != null) {
          completeAction(null);
        }
        Destroy(gameObject);
    	});
      
      SoundManager soundManager = Singleton<SoundManager>.GetSingleton(false);
      if (soundManager) {
        soundManager.PlayQuestFinish();
      }
      
      GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    /// <summary>
    /// Runs after the destroy at the end of Hide.
    /// </summary>
    void OnDestroy() {
      controls.rewardText = null;
      controls.expCountText = null;
      controls.silverCountText = null;
      controls.takeButton = null;
      controls.expModText = null;
      controls.silverModText = null;
      controls.silverIcon = null;
      controls.expIcon = null;
      controls = null;
      dark = null;
      PrefabsHolder.UnloadPatientRewardPanelPrefab();
    }

    public GameObject GetGameObject() {
      return gameObject;
    }

    public class InitData {
      public DataResources.PatientData Patient { get; set; }
      public int RoomId { get; set; }
    }

    [System.Serializable]
    public class Controls : BaseViewControls<InitData> {
      public SpriteText rewardText;
      public SpriteText expCountText;
      public SpriteText silverCountText;
      public UIButton   takeButton;
      public SpriteText expModText;
      public SpriteText silverModText;
      public SpriteBase silverIcon;
      public SpriteBase expIcon;

      private int cExp;
      private int cSilver;
      private bool hasExp;
      private bool hasSilver;
      /// <summary>
      /// Set on the first take, so repeated button events grant nothing more.
      /// </summary>
      private bool taken;

      public override void Init(InitData data, IGameObject parent) {
        base.Init(data, parent);
        
        rewardText.Text = data.Patient.GetRewardText();
        // Configured probabilities are percentages scaled to 0..1. For example, 30 becomes 0.3, so
        // a roll of 0.25 grants experience and a roll of 0.31 does not.
        float expProb = DataResources.Res.GetNpcResourceManager().GetPatientExpRewardProb() / 100f;
        float silverProb = DataResources.Res.GetNpcResourceManager().GetPatientSilverRewardProb() / 100f;

        int playerLevel = Game.GetPlayerStats().GetLevel();
        // Amounts depend on the player's current level and are computed even when the roll fails.
        // Only the hasExp and hasSilver flags decide what OnTake grants.
        cExp = DataResources.Res.GetNpcResourceManager().GetPatientExpReward(playerLevel).GetCount();
        cSilver = DataResources.Res.GetNpcResourceManager().GetPatientSilverReward(playerLevel).GetCount();

        if (UnityEngine.Random.value <= expProb) {
          hasExp = true;
          expCountText.Text = cExp.ToString();
          expIcon.SetTex(TexturesHolder.GetExp2Texture());
        } else {
          // A failed roll blanks the amount and shows a transparent icon.
          expCountText.Text = string.Empty;
          expIcon.SetTex(TexturesHolder.GetTransparentTexture());
        }
        
        if (UnityEngine.Random.value <= silverProb) {
          hasSilver = true;
          silverCountText.Text = cSilver.ToString();
          silverIcon.SetTex(TexturesHolder.GetSilverTexture());
        } else {
          silverCountText.Text = string.Empty;
          silverIcon.SetTex(TexturesHolder.GetTransparentTexture());
        }

        // The modifier is the difference the bonus makes to the base amount. With a base of 100
        // and a modified value of 120, modExp is 20 and the label reads +20.
        int modExp = GamePlay.GetExpBonusModifiedValue(cExp) - cExp;
        int modSilver = GamePlay.GetSilverBonusModifiedValue(cSilver) - cSilver;

        if (modExp != 0) {
          expModText.Text = (modExp > 0 ? "+" : "-") + Math.Abs(modExp);
          if (modExp > 0) {
            // Dark green for a gain, red for a loss.
            expModText.SetColor(new Color(0.07058824f, 0.22352941f, 0.07058824f, 1));
          } else {
            expModText.SetColor(new Color(1, 0, 0, 1));
          }
        } else {
          expModText.Text = string.Empty;
          // With no modifier text, the amount label moves down 14 units to take its place.
          expCountText.transform.localPosition = new Vector3(
            expCountText.transform.localPosition.x,
            expCountText.transform.localPosition.y - 14f,
            expCountText.transform.localPosition.z);
        }
        
        // Silver follows the same display rules as experience.
        if (modSilver != 0) {
          if (modSilver > 0) {
            silverModText.Text = "+" + Math.Abs(modSilver);
            silverModText.SetColor(new Color(0.07058824f, 0.22352941f, 0.07058824f, 1));
          } else {
            silverModText.Text = "-" + Math.Abs(modSilver);
            silverModText.SetColor(new Color(1, 0, 0, 1));
          }
        } else {
          silverModText.Text = string.Empty;
          silverCountText.transform.localPosition = new Vector3(
            silverCountText.transform.localPosition.x,
            silverCountText.transform.localPosition.y - 14f,
            silverCountText.transform.localPosition.z);
        }
        
        takeButton.SetValueChangedDelegate(OnTake);
      }

      private void OnTake(IUIObject btn) {
        if (taken) {
          return;
        }
        taken = true;
        // Because of the taken flag, the counter, the helped message and the grants happen at most
        // once per panel.
        Game.GetGameCountersManager().IncreaseCounter("AC_MEET_N_PATIENTS", 1);

        XCODE xcode = Singleton<XCODE>.GetSingleton(false);
        if (xcode) {
          // The patient id is sent only when that singleton exists.
          xcode.SendPatientHelped(data.Patient.GetId());
        }

        if (hasExp) {
          Game.GetPlayerStats().AddExp(cExp, true);
        }
        
        if (hasSilver) {
          Game.GetPlayerStats().AddSilver(cSilver, true);
        }
        
        // The patient is removed from its room before it is recorded as last helped and counted
        // for running help-patient quests. Quest completion is checked only after that counter
        // rises.
        Singleton<PatientManager>.GetSingleton(false).RemovePatient(data.Patient.GetId(), data.RoomId);
        Game.GetGameState().SetLastHelpedPatient(data.Patient.GetId());
        Game.GetQuestManager().IncreasePatientCounterOnRunningHelpPatientQuests(data.Patient.GetId(), 1);

        Game.GetQuestManager().CompleteQuests(QuestType.help_patient);
        Singleton<MSManager>.GetSingleton(false).GetMS001().MeetPatientOnStage4();
        // Hiding through the parent panel ends with its destruction.
        parent.GetGameObject().GetComponent<PatientRewardPanel>().Hide(null);
      }

      public override void Reset() {

      }
    }
  }
}
