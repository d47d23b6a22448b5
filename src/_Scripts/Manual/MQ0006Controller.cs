/*
 * Runs the MQ0006 tutorial step, using the quest's stage to gate its guide arrows. After the intro
 * dialog closes, an arrow points at the HUD collection button while the stage is below 10.
 * ShowCollectionsDialog then points at the charge button of collection C00001 and sets stage 20.
 * ShowFinalDialog sets stage 30 and completes the quest. The charge arrow needs a stage below 30,
 * so once 30 is set, later calls no longer draw it. Each arrow type has a matching Destroy method
 * that removes it by its ManualArrowType id.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    public class MQ0006Controller
    {
        public void ShowMQ0006Intro()
        {
            if (Game.GetManualManager().IsManualCompleted()) return;

			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0006_intro"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 2,
                Texts = Texts,
                CloseAction = t => {
                    CreateHudCollectionArrow();
                }
            };
            LearningPanel.Create(d); 
        }

        public void CreateHudCollectionArrow()
        {
            // The arrow is removed before the stage checks, so a call made at stage 10 or later
            // still clears an old arrow without drawing a new one.
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.CreateHudCollectionArrow);
            var quest = Game.GetQuestManager().GetQuest("MQ0006");
            if (quest.IsRunning())
            {
                // Only stages below 10 draw the arrow; once ShowCollectionsDialog sets stage 20,
                // it is no longer drawn.
                if (quest.GetStage() < 10)
                {
                    float offsetX = 35.0f;
                    var hudPanel = Singleton<HUDPanel>.GetSingleton();
                    var hudPosition = hudPanel.gameObject.transform.position;

                    Vector3 listPos;
                    // This is offset from the HUD panel: with the HUD at y = -300 the arrow goes
                    // to (35, -100, -15).
                    listPos = new Vector3(offsetX, hudPosition.y + 200.0f, -15.0f);

                    var d = new ManualArrow.ManualArrowData()
                    {
                        ArrowId = (int) ManualArrow.ManualArrowType.CreateHudCollectionArrow, 
                        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                        Type = ManualArrow.ArrowType.Tap
                    };
                    ManualArrow.Create(d, listPos);
                }
            }
        }

        public void DestroyHudCollectionArrow()
        {
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.CreateHudCollectionArrow);
        }

        public void CreateChargeCollectionArrow()
        {            
            var quest = Game.GetQuestManager().GetQuest("MQ0006");
            if (quest.IsRunning())
            {
                if (quest.GetStage() < 30)
                {
                    // The frame search runs later through ExecuteAfterFrames with a count of 10,
                    // so it sees the frames present at that moment rather than now.
                    Singleton<GameController>.GetSingleton().ExecuteAfterFrames(() =>
                    {
                        var panels = SceneUtils.FindObjectsOfType<ChargeCollectionFrame>();
                        foreach (var panel in panels)
                        {
                            // Frames with no collection are skipped, and every frame holding
                            // C00001 gets its own arrow, parented to that frame's charge button.
                            if (panel.GetCollection() != null 
                                && panel.GetCollection().GetId() == "C00001")
                            {
                                var d = new ManualArrow.ManualArrowData()
                                {
                                    ArrowId = (int) ManualArrow.ManualArrowType.CreateChargeCollectionArrow, 
                                    MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                                    Type = ManualArrow.ArrowType.Tap,
                                    NeedDestroy = true,
                                    Duration = 3.0f,
                                    HasParent = true,
                                    ParentObject = panel.GetChargeButton().gameObject
                                };
                                ManualArrow.Create(d, new Vector3(0.0f, 196.0f, -2.0f));
                            }    
                        }
                    }, 10);
                }
            }
        }

        public void DestroyChargeCollectionArrow()
        {
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.CreateChargeCollectionArrow);
        }

        public void ShowCollectionsDialog()
        {
			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0006_collection_panel"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 2,
                Texts = Texts,
                CloseAction = t => {
                    // The arrow is requested before stage 20 is set; its below-30 check passes
                    // either way.
                    CreateChargeCollectionArrow();

                    var quest = Game.GetQuestManager().GetQuest("MQ0006");
                    quest.SetStage(20);
                },
            };
            LearningPanel.Create(d); 
        }

        public void ShowFinalDialog()
        {
			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0006_end"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 2,
                Texts = Texts,
                CloseAction = t => {
                    var quest = Game.GetQuestManager().GetQuest("MQ0006");
                    // Stage 30 is set before completion, so CreateChargeCollectionArrow no longer
                    // draws an arrow for this quest.
                    quest.SetStage(30);
                    
                    Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0006");
                }
            };
            LearningPanel.Create(d); 
        }
    }
}
