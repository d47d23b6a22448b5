/*
 * Runs the MQ0004 tutorial step. The intro dialog's CloseAction marks the enemy plan icon with an
 * arrow, and the end dialog is raised when enemy E0001 is killed. Paired create and destroy
 * methods handle two guide arrows. The end path pays 8000 silver at once. Its dialog's CloseAction
 * then completes MQ0004, marks manual stage 2 as completed and runs the quests not yet started.
 * Arrows are addressed by their ManualArrowType id, so each Destroy method removes what its Create
 * counterpart made. Positions are fixed coordinates, except for the hallway arrow, whose height
 * follows the HUD panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    public class MQ0004Controller
    {
        public void ShowMQ0004Intro()
        {
            if (Game.GetManualManager().IsManualCompleted())
                return;

			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0004_intro"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 2,
                Texts = Texts,
                CloseAction = t => {
                    // Points at the enemy plan icon if one exists in the scene; with none found,
                    // no arrow is made.
                    var icon = SceneUtils.FindObjectOfType<EnemyPlanIcon>();
                    if (icon)
                    {
                        icon.CreateArrow();
                    }
                }
            };

            LearningPanel.Create(d); 
        }

        public void EnemyE0001WasKilled()
        {
            List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0004_end"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 2,
                Texts = Texts,
                CloseAction = t => {
                    Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0004");
                    Game.GetManualManager().SetStage2Completed(true);
                    Game.GetQuestManager().RunNotStartedQuests();
                }
            };

            // This is paid before the panel is created, not in CloseAction, so each call adds 8000
            // silver whether or not the dialog is ever closed.
            Game.GetPlayerStats().AddSilver(8000);

            LearningPanel.Create(d);
        }

        public void CreateArrowOnEnemyKillPanel()
        {
            var pos = new Vector3(320.0f, 0, -40.0f);
            var d = new ManualArrow.ManualArrowData()
            {
                ArrowId = (int)ManualArrow.ManualArrowType.ArrowOnEnemyKillPanel,
                NeedDestroy = true, 
                Duration = 5.0f, 
                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                Type = ManualArrow.ArrowType.Tap,
            };
            ManualArrow.Create(d, pos);
        }

        public void DestroyArrowOnEnemyKillPanel()
        {
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.ArrowOnEnemyKillPanel);
        }

        public void CreateArrowOnEnemyInHallway()
        {
            float offsetX = -92.0f;
            var hudPanel = Singleton<HUDPanel>.GetSingleton();
            var hudPosition = hudPanel.gameObject.transform.position;

            Vector3 pos;
            // The height tracks the HUD panel: with the HUD at y = -300 the arrow sits at (-92,
            // -170, -40).
            pos = new Vector3(offsetX, hudPosition.y + 130.0f, -40.0f);

            // Removes any arrow already using this id before the new one is created.
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.ArrowOnEnemyInHallway);

            var d = new ManualArrow.ManualArrowData()
            {
                ArrowId = (int)ManualArrow.ManualArrowType.ArrowOnEnemyInHallway,
                NeedDestroy = true, 
                Duration = 20.0f, 
                MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                Type = ManualArrow.ArrowType.Tap,
            };
            ManualArrow.Create(d, pos); 
        }

        public void DestroyArrowOnEnemyInHallway()
        {
            ManualArrow.DestroyArrow((int)ManualArrow.ManualArrowType.ArrowOnEnemyInHallway);
        }
    }
}
