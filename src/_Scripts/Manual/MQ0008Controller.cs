/*
 * Holds three tutorial controllers, for MQ0008, MQ00010 and MQ00012, chained so that completing
 * one starts the next. MQ0008 walks the player through buying and using food F0001. The intro
 * leads to the quest's start panel, then arrows lead from a HUD button to the store item, the buy
 * button and the use button. Its quest stage records progress: below 20 before the purchase, 20
 * after BuyF0001 and 30 after UseF0001. Each step checks this stage, so a step taken out of order
 * draws nothing. Completing MQ0008 runs MQ00010, and completing MQ00010 runs MQ00012. Both point
 * an arrow at a players panel while their stage is at most 10.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;

namespace Veltafen
{
    public class MQ0008Controller
    {
        public void ShowIntro()
        {
            // Skipped once the whole manual is completed; otherwise the dialogs are deferred
            // through ExecuteWhenNoWindow with 0.5.
            if (Game.GetManualManager().IsManualCompleted()) return;

            // The quest is fetched now and captured by the callbacks below, which read its start
            // panel data later.
            var quest = Game.GetQuestManager().GetQuest("MQ0008");

            Singleton<GameController>.GetSingleton().ExecuteWhenNoWindow(t0 =>
            {
                var d = new LearningPanel.Data()
                {
                    SpeecherId = 2,
                    Texts = new List<string> { Localization.GetText("MQ0008_intro") },
                    CloseAction = t =>
                    {
                        var start_quest_data = quest.GetStartQuestPanelData();
                        // Replaces the start panel data's CloseAction, so closing that panel shows
                        // the HUD arrow.
                        start_quest_data.CloseAction = t2 =>
                        {
                            ShowHudPanelArrow();    
                        };
                        StartQuestPanel.Create(start_quest_data);

                    },
                };
                LearningPanel.Create(d); 
            }, 0.5f);
        }

        /// <summary>
        /// Scrolls the HUD button list to index 0 first, then replaces any arrow that has this id.
        /// </summary>
        public void ShowHudPanelArrow()
        {
            Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().ScrollToItem(
                Singleton<HudButtonsList>.GetSingleton().GetComponent<UIScrollList>().GetItem(0), 0.1f);
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.ShowHudPanelArrow);
            var d = new ManualArrow.ManualArrowData()
            {
                ArrowId = (int) ManualArrow.ManualArrowType.ShowHudPanelArrow,
                NeedDestroy = true, 
                Duration = 5.0f, 
                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                Type = ManualArrow.ArrowType.Tap,
            };

            // X and z are fixed and y is the HUD panel's height plus 70, so a HUD at y = -300 puts
            // the arrow at y = -230.
            var pos = new Vector3(-300, Singleton<HUDPanel>.GetSingleton().gameObject.transform.position.y + 70.0f, -20);
            ManualArrow.Create(d, pos);
        }

        public void DestroyHudPanelArrow()
        {
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.ShowHudPanelArrow);
        }

        public void CreateArrowOnFood()
        {
            var quest = Game.GetQuestManager().GetQuest("MQ0008");
            if (quest.IsRunning())
            {
                // Food arrows are drawn only until BuyF0001 sets stage 20.
                if (quest.GetStage() < 20)
                {
                    ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.FoodF0001Arrow);

                    // The search for store views runs later through ExecuteAfterFrames with a
                    // count of 10.
                    Singleton<GameController>.GetSingleton().ExecuteAfterFrames(() =>
                    {
                        var panels = SceneUtils.FindObjectsOfType<FoodStoreView>();
                        foreach (var panel in panels)
                        {
                            if (panel.ViewData != null 
                                && panel.ViewData.GetId() == "F0001")
                            {
                                var d = new ManualArrow.ManualArrowData()
                                {
                                    ArrowId = (int) ManualArrow.ManualArrowType.FoodF0001Arrow, 
                                    NeedDestroy = true, 
                                    Duration = 5.0f,
                                    MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                                    Type = ManualArrow.ArrowType.Tap,
                                    HasParent = true,
                                    ParentObject = panel.gameObject
                                };

                                var pos = new Vector3(-130.0f, 100.0f, -0.2f);
                                // A view that already holds a ManualArrow, on itself or among its
                                // children, does not get a second one.
                                if (panel.GetComponentInChildren<ManualArrow>() == null)
                                {
                                    ManualArrow.Create(d, pos);
                                }
                            }    
                        }
                    }, 10);
                }
            }
        }

        public void DestroyArrowOnFood()
        {
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.FoodF0001Arrow);
        }
        
        
		/// <summary>
		/// Called with the store element whose buy/use panel opened. The food arrow is removed for
		/// any element, and the buy arrow is drawn only for F0001 below stage 20.
		/// </summary>
		public void buy_use_panel_opened(IStoreElementData element)
		{
            var quest = Game.GetQuestManager().GetQuest("MQ0008");
            DestroyArrowOnFood();
            // The food arrow is removed before the running check, so it disappears even when
            // MQ0008 is not running.
            if (quest.IsRunning())
            {
                if (quest.GetStage() < 20)
                {
                    if (element.GetId() == "F0001")
                    {
                        var arrow = new ManualArrow.ManualArrowData()
                        {
                            ArrowId = ((int) ManualArrow.ManualArrowType.BuyButtonF0001Arrow), 
                            NeedDestroy = true, 
                            Duration = 5.0f,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap
                        };

                        var pos = new Vector3(-246.0f, 70.0f, -115.0f);
                        ManualArrow.Create(arrow, pos);
                    }
                }
            }
		}

        public void DestroyArrowOnBuyButton()
        {
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.BuyButtonF0001Arrow);
        }

        public void BuyF0001()
        {
            // The buy arrow is removed on every call; the stage moves to 20 and the use arrow
            // appears only on the first purchase below stage 20.
            DestroyArrowOnBuyButton();
            var quest = Game.GetQuestManager().GetQuest("MQ0008");
            if (quest.IsRunning())
            {
                if (quest.GetStage() < 20)
                {
                    quest.SetStage(20);
                    create_use_arrow_on_store_buy_use_dialog();
                }
            }
        }

        /// <summary>
        /// Draws the use-button arrow at a fixed position without checking the stage; BuyF0001
        /// calls it right after setting stage 20.
        /// </summary>
        public void create_use_arrow_on_store_buy_use_dialog()
        {
            var arrow = new ManualArrow.ManualArrowData()
            {
                ArrowId = ((int) ManualArrow.ManualArrowType.UseButtonF0001Arrow), 
                NeedDestroy = true, 
                Duration = 5.0f,
                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                Type = ManualArrow.ArrowType.Tap
            };

            var pos = new Vector3(205.0f, 70.0f, -115.0f);
            ManualArrow.Create(arrow, pos);
        }

        public void destroy_use_arrow_on_store_buy_use_dialog()
        {
            ManualArrow.DestroyArrow((int) ManualArrow.ManualArrowType.UseButtonF0001Arrow);
        }
        

        public void UseF0001()
        {
            // Requires stage exactly 20: a use before any purchase, or a second use at stage 30,
            // only clears the arrow.
            destroy_use_arrow_on_store_buy_use_dialog();
            var quest = Game.GetQuestManager().GetQuest("MQ0008");
            if (quest.IsRunning())
            {
                if (quest.GetStage() == 20)
                {
                    quest.SetStage(30);
                    var d = new LearningPanel.Data()
                    {
                        SpeecherId = 2,
                        Texts = new List<string> { Localization.GetText("MQ0008_end_dialog") },
                        CloseAction = t =>
                        {
                            Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0008");
                            // MQ00010 is run after MQ0008 is completed, both inside the end
                            // dialog's CloseAction.
                            Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ00010");
                        },
                    };
                    LearningPanel.Create(d); 
                }
            }
        }
    }

    /// <summary>
    /// The second quest in the chain: an intro, a players-panel arrow and a completion that runs
    /// MQ00012.
    /// </summary>
    public class MQ00010Controller
    {
        /// <summary>
        /// Unlike the MQ0008 intro, this one has no manual-completed check.
        /// </summary>
        public void ShowIntro()
        {
            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = new List<string> { Localization.GetText("MQ00010_intro") },
                CloseAction = null,
            };
            LearningPanel.Create(d); 
        }

        public void CompleteQuest()
        {
            // MQ00010 is completed before the dialog is shown; MQ00012 starts only from the
            // dialog's CloseAction.
            Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ00010");
            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = new List<string> { Localization.GetText("MQ00010_end_dialog") },
                CloseAction = t =>
                {
                    Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ00012");
                },
            };
            LearningPanel.Create(d); 
        }

        public void OnPlayersPanelOpened()
        {
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.PlayersPanelArrow);
            var quest = Game.GetQuestManager().GetQuest("MQ00010");
            if (quest.IsRunning())
            {
                // The arrow returns on every opening while the stage is 10 or below; a higher
                // stage skips this branch, so setting 10 never lowers it.
                if (quest.GetStage() <= 10)
                {
                    quest.SetStage(10);
                    var d = new ManualArrow.ManualArrowData()
                    {
                        ArrowId = ((int) ManualArrow.ManualArrowType.PlayersPanelArrow), 
                        NeedDestroy = true, 
                        Duration = 5.0f,
                        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                        Type = ManualArrow.ArrowType.Tap
                    };
                    // A fixed position; MQ00012 uses the same y and z with x = -203.
                    ManualArrow.Create(d, new Vector3(-320, 38, -33)); 
                }
            }
        }
    }

    /// <summary>
    /// The last quest in the chain, following the MQ00010 pattern with its own PlayersPanelArrow2
    /// id; its end dialog runs no further quest.
    /// </summary>
    public class MQ00012Controller
    {
        public void ShowIntro()
        {
            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = new List<string> { Localization.GetText("MQ00012_intro") },
                CloseAction = null,
            };
            LearningPanel.Create(d); 
        }

        public void CompleteQuest()
        {
            // The quest is completed before its end dialog, whose CloseAction is empty.
            Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ00012");
            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = new List<string> { Localization.GetText("MQ00012_end_dialog") },
                CloseAction = t =>
                {
                },
            };
            LearningPanel.Create(d); 
        }

        public void OnPlayersPanelOpened()
        {
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.PlayersPanelArrow2);
            var quest = Game.GetQuestManager().GetQuest("MQ00012");
            if (quest.IsRunning())
            {
                if (quest.GetStage() <= 10)
                {
                    quest.SetStage(10);
                    var d = new ManualArrow.ManualArrowData()
                    {
                        ArrowId = ((int) ManualArrow.ManualArrowType.PlayersPanelArrow2), 
                        NeedDestroy = true, 
                        Duration = 5.0f,
                        MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                        Type = ManualArrow.ArrowType.Tap
                    };
                    ManualArrow.Create(d, new Vector3(-203, 38, -33)); 
                }
            }
        }
    }
}
