/*
 * Runs the MQ0003 tutorial step. ShowMQ0003Intro shows the intro text.
 * SuccessfullSearchInLocation9 shows the end text, and its CloseAction completes MQ0003, kills the
 * current enemies, spawns enemy E0001 in location 1 and starts MQ0004.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
    public class MQ0003Controller
    {
        public void ShowMQ0003Intro()
        {
            // Once the whole manual is completed the intro is skipped; the end dialog below has no
            // such guard.
            if (Game.GetManualManager().IsManualCompleted())
                return;

			List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0003_intro"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = Texts,
                CloseAction = null,
            };

            LearningPanel.Create(d); 
        }

        public void SuccessfullSearchInLocation9()
        {
            List<string> Texts = new List<string>();
            Texts.Add(Localization.GetText("MQ0003_end"));

            var d = new LearningPanel.Data()
            {
                SpeecherId = 1,
                Texts = Texts,
                CloseAction = t => {
                    Game.GetQuestManager().GetManualQuestHelper().CompleteQuestManually("MQ0003");
                    Singleton<EnemyManager>.GetSingleton().GetProcessor().KillEnemies();
                    Singleton<EnemyManager>.GetSingleton().GenerateEnemyE0001InLocation1();
                    Game.GetQuestManager().GetManualQuestHelper().RunQuestManually("MQ0004");
                }
            };
            LearningPanel.Create(d);
        }
    }
}
