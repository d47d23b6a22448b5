/*
 * Shows a modal reward window for a finished quest. Create instantiates the prefab, and Init
 * passes the quest to the nested Controls, which fill in the name, the silver and experience
 * rewards and any bonus differences. Show registers the window, places a darkening backdrop and
 * plays the appear transition. The take button processes the rewards once and calls Hide. Hide
 * unregisters the window, removes the backdrop, runs the callback and destroys the object, and
 * OnDestroy then clears the references and unloads the prefab.
 */
using System;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

namespace Veltafen
{
	[RequireComponent(typeof(UIPanel))]
	[AddComponentMenu("Quests/Side Quest Reward Panel")]
	public class SideQuestRewardPanel : MonoBehaviour, IPanel, IGameObject, IHudPanel<Quest>
	{
		public const string PANEL_NAME = "SIDE_QUEST_REWARD_PANEL";

		public Controls controls;
		private Quest targetQuest;

		private DarkTextureManager dark = new DarkTextureManager();

		public void Init(Quest initData)
		{
			targetQuest = initData;
			controls.Init(initData, this);
		}

		public void Show(Action completeAction)
		{
			// Registered under PANEL_NAME; Hide removes the same name only after the dismiss
			// transition, so window-state checks elsewhere see this panel for its whole lifetime.
			Game.GetWindowState().AddWindow(PANEL_NAME);
			// The backdrop is placed one unit further along z than the panel itself.
			dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1f));
			this.Panel().AddTempTransitionDelegate((p, t) =>
			{
				if (completeAction != null)
					completeAction();
				// The MQ0001 notice is sent only after the appear transition has finished, not
				// when Show is called.
				if (targetQuest != null && targetQuest.GetId() == "MQ0001")
				{
					Game.GetManualManager().quest_MQ0001_reward_window_did_showed();
				}
			});
			if (Singleton<SoundManager>.GetSingleton())
				Singleton<SoundManager>.GetSingleton().PlayWindowAppear();
			this.Panel().BringInForward();
		}

		public void Hide(Action<object> completeAction)
		{
			// All cleanup sits in the transition delegate, so the window stays registered and the
			// backdrop stays until the dismiss animation ends; destroying the object earlier would
			// cut the transition short.
			this.Panel().AddTempTransitionDelegate((p, t) =>
				{
					Game.GetWindowState().RemoveWindow(PANEL_NAME);
					dark.Destroy();
					if (completeAction != null)
						completeAction(null);
					Destroy(gameObject);
				});
			if (Singleton<SoundManager>.GetSingleton())
				Singleton<SoundManager>.GetSingleton().PlayQuestFinish();
			this.Panel().DismissForward();
        }

        public GameObject GetGameObject()
		{
			return gameObject;
		}
		
		/// <summary>
		/// Init must run before Show so the labels and the take handler are set before the panel
		/// appears; Show gets no callback here.
		/// </summary>
		public static void Create(Quest quest)
		{
			var rewardPanel = (GameObject) Instantiate(PrefabsHolder.GetSideQuestRewardPanelPrefab(),
				new Vector3(0, 120, -30), Quaternion.identity);
			rewardPanel.GetComponent<SideQuestRewardPanel>().Init(quest);
			rewardPanel.GetComponent<SideQuestRewardPanel>().Show(null);
		}
        
        void OnDestroy()
        {
            controls.questName = null;
            controls.rewardText = null;
            controls.silverCount = null;
            controls.expCount = null;
            controls.takeButton = null;
			controls.expModText = null;
			controls.silverModText = null;
            controls = null;
            dark = null;
            
            // Runs for every destroyed instance, so the prefab is released each time a reward
            // panel closes.
            PrefabsHolder.UnloadSideQuestRewardPanelPrefab();
        }
        
        
		[Serializable]
		public class Controls : BaseViewControls<Quest>
		{
			public SpriteText questName;
			public SpriteText rewardText;
			public SpriteText silverCount;
			public SpriteText expCount;
            public UIButton takeButton;
			public SpriteText expModText;
			public SpriteText silverModText;
			/// <summary>
			/// Set on the first take click so that repeated clicks during the dismiss transition
			/// process the rewards only once per panel.
			/// </summary>
			private bool taken;
			

            public override void Init(Quest data, IGameObject parent)
			{
				base.Init(data, parent);
				questName.Text = data.GetData().GetName();
				string txt = TextUtils.ReplaceVar("side_quest_completed_reward_text".GetText(), "%quest%", data.GetData().GetName());
				rewardText.Text = txt;
				int silverCountValue = ((SilverReward) data.GetRewardsManager().GetReward(RewardType.silver)).GetCount();
				int expCountValue = ((ExpReward) data.GetRewardsManager().GetReward(RewardType.exp)).GetCount();
				silverCount.Text = silverCountValue.ToString();
				expCount.Text = expCountValue.ToString();
				
				// Bonus difference is the bonus-adjusted value minus the base: e.g. base 100
				// adjusted to 120 shows "+20" in dark green, while base 100 adjusted to 90 shows
				// "-10" in red.
				var modifiedExpValue = GamePlay.GetExpBonusModifiedValue(expCountValue) - expCountValue;
				var modifiedSilverValue = GamePlay.GetSilverBonusModifiedValue(silverCountValue) - silverCountValue;
				if (modifiedExpValue != 0) {
					expModText.Text = (modifiedExpValue > 0 ? "+" : "-") + Math.Abs(modifiedExpValue);
					if (modifiedExpValue > 0) {
						expModText.SetColor(new Color(18/255f, 57/255f, 18/255f, 1));
					} else {
						expModText.SetColor(new Color(255/255f, 0/255f, 0/255f, 1));
					}
				} else {
					expModText.Text = string.Empty;
					// With no bonus the modifier label is empty, so the count is moved 14 units
					// down in local space.
					expCount.transform.localPosition = new Vector3(expCount.transform.localPosition.x, expCount.transform.localPosition.y - 14, expCount.transform.localPosition.z);
				}
				
				if (modifiedSilverValue != 0) {
					if (modifiedSilverValue > 0) {
						silverModText.Text = "+" + Math.Abs(modifiedSilverValue);
						silverModText.SetColor(new Color(18/255f, 57/255f, 18/255f, 1));
					} else {
						silverModText.Text = "-" + Math.Abs(modifiedSilverValue);
						silverModText.SetColor(new Color(255/255f, 0/255f, 0/255f, 1));
					}
				} else {
					silverModText.Text = string.Empty;
					// Same 14-unit shift as for experience when the silver bonus is zero.
					silverCount.transform.localPosition = new Vector3(silverCount.transform.localPosition.x, silverCount.transform.localPosition.y - 14, silverCount.transform.localPosition.z);	
				}
				
				takeButton.SetValueChangedDelegate(OnTake);
				
			}
			
            public override void Reset()
			{
			}

            private void OnTake(IUIObject btn)
			{
				if (taken)
					return;
				taken = true;
				// Rewards are granted here, before the panel starts hiding.
				data.GetRewardsManager().Process();
				if (data.GetId() == "MQ0001")
				{
					Game.GetManualManager().click_button_close_on_quest_MQ0001_reward_window();
				}
				// Hide is reached through the parent object's SideQuestRewardPanel, which runs the
				// dismiss cleanup and destroys the panel.
				parent.GetGameObject().GetComponent<SideQuestRewardPanel>().Hide(null);
			}
		}
	}
}
