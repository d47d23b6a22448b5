/*
 * Create spawns the panel and Init fills in the quest owner's texture and localized name. Show
 * registers the panel name in the window state and plays the bring-in transition; when it ends, a
 * QuestDialogPanel opens with the quest's start or final topic. Hide plays the dismiss transition,
 * then removes the window name, runs its callback with null and destroys the panel, which also
 * unloads the panel prefab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Veltafen.Quests;
using Veltafen.DataResources;

namespace Veltafen
{
	// shows the quest owner and, in a QuestDialogPanel, the quest's start or final topic
	[AddComponentMenu("Quests/Quest Owner Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class QuestOwnerPanel : Singleton<QuestOwnerPanel>, IPanel
	{
		public const string PANEL_NAME = "QUEST_OWNER_PANEL";

		public SpriteBase ownerTexture;

		public SpriteText ownerName;

		private Quest quest;

		private QuestOwnerPanelType panelType;

		/// <summary>
		/// Init must run before Show, because ShowDialog reads quest and panelType.
		/// </summary>
		public void Init(Quest q, QuestOwnerPanelType type)
		{
			quest = q;
			panelType = type;

			INamedTexture owner = q.GetData().GetOwner();
			ownerTexture.SetTex(owner.GetTexture());
			ownerName.Text = Localization.GetText(owner.GetName());
		}

		public void Show(Action completeAction)
		{
			Game.GetWindowState().AddWindow(PANEL_NAME);

			// The delegate is added before the transition starts so that it catches that
			// transition's end. The dialog opens only then, before completeAction runs.
			GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
				ShowDialog();
				if (completeAction != null) completeAction();
			});

			GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}

		private void ShowDialog()
		{
			// Any type other than StartQuest gets the final topic.
			string topic = panelType == QuestOwnerPanelType.StartQuest ? quest.GetData().GetStartTopic() : quest.GetData().GetFinalTopic();

			// The dialog is placed 5 units lower on z than this panel.
			GameObject dialog = ObjectUtils.CreateGameObject(PrefabsHolder.GetQuestDialogPanelPrefab(), transform.position - Vector3.forward * 5.0f);
			dialog.GetComponent<QuestDialogPanel>().Init(new List<string> { topic });
			dialog.GetComponent<QuestDialogPanel>().Show(null);
		}

		// the dialog has shown all its texts (QuestDialogPanel hides this panel next)
		public void OnQuestDialogCompleted()
		{
			Debug.Log(string.Format("quest {0} dialog completed: {1}", quest.GetId(), panelType));
		}

		public void Hide(Action<object> completeAction)
		{
			GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
				// The window is removed from the state before completeAction runs, and the object
				// is destroyed last.
				Game.GetWindowState().RemoveWindow(PANEL_NAME);
				if (completeAction != null) completeAction(null);
				Destroy(gameObject);
			});

			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}

		public static void Create(Quest q, QuestOwnerPanelType type)
		{
			// The panel always spawns at the fixed world position (0, 120, -40).
			GameObject g = ObjectUtils.CreateGameObject(PrefabsHolder.GetQuestOwnerPanelPrefab(), 0.0f, 120.0f, -40.0f);
			g.GetComponent<QuestOwnerPanel>().Init(q, type);
			g.GetComponent<QuestOwnerPanel>().Show(null);
		}

		private void OnDestroy()
		{
			ownerTexture = null;
			ownerName = null;

			PrefabsHolder.UnloadQuestOwnerPanelPrefab();
		}
	}
}
