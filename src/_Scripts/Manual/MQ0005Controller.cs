/*
 * Runs the MQ0005 tutorial step. The intro dialog is skipped once the manual is completed. When
 * the showers have been explored, an end dialog appears whose CloseAction completes MQ0005 and
 * starts MQ0006.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    public class MQ0005Controller
    {
        public void ShowMQ0005Intro()
        {
            if (Game.GetManualManager().IsManualCompleted())
                return;

			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0005_intro"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = Texts,
                CloseAction = null,
            };

            LearningPanel.Create(d); 
        }

        public void ShowersSuccessfullyExplored()
        {
            List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0005_end"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = Texts,
                CloseAction = t => {
                    // Inside the CloseAction, MQ0005 is completed first and MQ0006 is run after
                    // it, in that order.
                    Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0005");
                    Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0006");
                }
            };
            LearningPanel.Create(d);
        }
    }
}
