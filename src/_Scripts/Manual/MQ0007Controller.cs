/*
 * Runs the MQ0007 tutorial step, driven by level loads rather than by a separate call for each
 * step. HandleLevelLoad first checks that the scene manager and game controller exist and that the
 * game is initialized. It then acts only for a running, accepted MQ0007. Entering a hallway below
 * stage 10 sets stage 10 and queues the hallway dialog, whose CloseAction shows the target arrow.
 * Entering a town window at exactly stage 10 sets stage 20 and queues the end dialog, which
 * completes the quest. Visiting a town window before any hallway does nothing, because the stage
 * is not yet 10.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    public class MQ0007Controller
    {
        public void ShowIntro()
        {
            if (Game.GetManualManager().IsManualCompleted()) return;

			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0007_intro"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = Texts,
                CloseAction = null,
            };
            LearningPanel.Create(d); 
        }

        public void HandleLevelLoad()
        {
            if (Singleton<SceneManager>.GetSingleton() 
                && Singleton<GameController>.GetSingleton()
                && Singleton<GameController>.GetSingleton().GameInitialized)
            {
                var quest = Game.GetQuestManager().GetQuest("MQ0007");
                if (quest.IsRunning() && quest.GetState().IsAccepted())
                {
                    var type = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
                
                    if (type == LocationType.hallway)
                    {
                        // The stage is set before the dialog is queued, so a second hallway load,
                        // now at stage 10, does not queue it again.
                        if (quest.GetStage() < 10)
                        {
                            quest.SetStage(10);

                            // The dialog is queued through ExecuteWhenNoWindow with 0.5, so it is
                            // created inside that call's callback rather than right here.
                            Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(t0 => 
                            {
                            var d = new LearningPanel.Data()
                            {
                                SpeecherId = 1,
                                Texts = new List<string>() { Localization.GetText("MQ0007_hall") },
                                CloseAction = t =>
                                {
                                    ShowTargetArrow();   
                                },
                            };
                            LearningPanel.Create(d); 
                            }, 0.5f);
                        }                        
                    }
                    else if (type == LocationType.town_window)
                    {
                        // This needs stage exactly 10; stage 20, set just below, blocks the end
                        // dialog from being shown again.
                        if (quest.GetStage() == 10)
                        {
                            quest.SetStage(20);

                            Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(t0 => 
                            {
                            var d = new LearningPanel.Data()
                            {
                                SpeecherId = 1,
                                Texts = new List<string>() { Localization.GetText("MQ0007_end") },
                                CloseAction = t =>
                                {
                                    Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0007");
                                },
                            };
                            LearningPanel.Create(d); 
                            }, 0.5f);
                        }                        
                    }
                }
            }
        }

        public void ShowTargetArrow()
        {
            // Scrolls the HUD button list to the item at index 4, with 0.1 as the second argument,
            // before placing the arrow at a fixed position.
            Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().ScrollToItem(
                Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().GetItem(4), 0.1f);
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.MQ0007TargetArrow);
            var pos = new Vector3(870, -500, -15);

            var d = new ManualArrow.ManualArrowData()
            {
                ArrowId = (int) ManualArrow.ManualArrowType.MQ0007TargetArrow,
                NeedDestroy = true, 
                Duration = 5.0f, 
                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                Type = ManualArrow.ArrowType.Tap,
            };
            ManualArrow.Create(d, pos);
        }
    }
}
