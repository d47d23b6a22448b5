/*
 * Keeps one persistent instance that listens for quest events and, when a quest completes, shows a
 * panel chosen by quest type once no other window is open. Awake lets only the first instance
 * survive scene loads and register callbacks on its sibling QuestCompletedHandler and
 * QuestStartedHandler. Each display step is a coroutine that polls game state before creating its
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Quests/Side Quest Completed Controller")]
	[RequireComponent(typeof(QuestCompletedHandler))]
	[RequireComponent(typeof(QuestStartedHandler))]
	public class SideQuestCompletedController : MonoBehaviour
	{
		/// <summary>
		/// Static flag shared by all instances; after the first Awake sets it, every later instance
		/// destroys its own object.
		/// </summary>
		private static bool started;
		
		void Awake()
		{
			if (!started)
			{
				DontDestroyOnLoad(gameObject);
				
				// Registration sits inside the guard, so only the surviving instance adds
				// callbacks.
				GetComponent<QuestCompletedHandler>().RegisterAction(OnQuestCompleted);
				GetComponent<QuestStartedHandler>().RegisterAction(OnQuestStarted);
				
				started = true;
			}
			else
				Destroy(gameObject);
		}

		private void OnQuestStarted(Quest q)
		{
		}
		
		IEnumerator CorStartQuest(Quest q)
		{
			// Polls every 2 seconds until no QuestStartedText exists, so start banners appear one
			// at a time.
			while (SceneUtils.FindObjectsOfType<QuestStartedText>().Length > 0)
			{
				yield return new WaitForSeconds(2f);
			}
			
			var questTextPanel = (GameObject)Instantiate(PrefabsHolder.GetQuestStartedTextPanelPrefab(), QuestStartedText.START_POSITION, Quaternion.identity);
			QuestStartedText comp = questTextPanel.GetComponent<QuestStartedText>();

			Debug.Log("quest started: " + q.GetData().GetName());
			string questName = q.GetData().GetName();
			string formattedText = TextUtils.ReplaceVar("QATV".GetText(), "%name%", questName);
			comp.Init(formattedText);
			
			comp.Show(null);
			yield return new WaitForSeconds(2.5f);
			// Unity objects compare false once destroyed, so this skips Hide if the panel vanished
			// during the 2.5 second wait.
			if (comp)
			{
				comp.Hide(null); 
			}
		}

		IEnumerator CorShowStartQuestDialog(IQuestStartPanelData qspd)
		{
			// The location lookup below needs the scene id, so this waits for the scene manager,
			// checking every 0.2 seconds.
			while (!Singleton<SceneManager>.GetSingleton())
			{
				yield return new WaitForSeconds(0.2f);
			}
			if (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.hallway ||
				Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) == LocationType.undefined)
			{
				if (!Game.GetWindowState().ExistWindows())
				{
					StartQuestPanel.Create(qspd.GetStartQuestPanelData());
					yield break;
				}
			} 
			// The inner loop polls every 0.33 seconds until the location is hallway or undefined;
			// the outer loop repeats that wait while any window is open.
			do
			{
				do
				{
					yield return new WaitForSeconds(0.33f);
				}
				while (Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) != LocationType.hallway 
					&& Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId()) != LocationType.undefined);
			}
			while (Game.GetWindowState().ExistWindows());
			
			StartQuestPanel.Create(qspd.GetStartQuestPanelData());
		}
		
		private void OnQuestCompleted(Quest q)
		{
			// Story quests get an objective panel and side_find_collection_element its own window;
			// unlisted types show nothing.
			switch (q.GetData().GetQuestType())
			{
				case QuestType.side_explore_room:
					StartCoroutine(CorCreateQuestRewardWindow(q));
					break;
				case QuestType.side_kill_enemy:
					StartCoroutine(CorCreateQuestRewardWindow(q));
					break;
				case QuestType.side_find_collection_element:
					StartCoroutine(CorCreateFindCollectionElementRewardWindow(q));
					break;
				case QuestType.tutorial:
					StartCoroutine(CorCreateQuestRewardWindow(q));
					break;
				case QuestType.charge_collection:
					StartCoroutine(CorCreateQuestRewardWindow(q));
					break;
				case QuestType.manual:
					StartCoroutine(CorCreateQuestRewardWindow(q));
					break;
				case QuestType.charge_story_collection:
					StartCoroutine(CorCreateQuestRewardWindow(q));
					break;
				case QuestType.story:
					StartCoroutine(CorCreateObjectivePanel(q));
					break;
			}
		}
		
		IEnumerator CorCreateQuestRewardWindow(Quest q)
		{
			// Checks every frame until no windows are open, so the reward panel is not created
			// while another window is open.
			while (Game.GetWindowState().ExistWindows())
			{
				yield return new WaitForEndOfFrame();
			}
			SideQuestRewardPanel.Create(q); 
		}
		
		IEnumerator CorCreateObjectivePanel(Quest q)
		{
			while (Game.GetWindowState().ExistWindows())
			{
				yield return new WaitForEndOfFrame();
			}
			ObjectivePanel.Create(q);
		}
		
		IEnumerator CorCreateFindCollectionElementRewardWindow(Quest q)
		{
			while (Game.GetWindowState().ExistWindows())
				yield return new WaitForSeconds(0.2f);
			FindCollectionElementRewardWindow.Create(q);
		}
	}
}
