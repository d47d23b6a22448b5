/*
 * Counts down to the next health point, shows the remaining minutes and seconds, and persists the
 * countdown. Setup waits for the game controller, then restores the saved countdown and subscribes
 * to disable-interval reports. LateUpdate ticks the countdown each frame, while reported intervals
 * grant the health points that fell due meanwhile. Both paths scale points by active bonuses.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Veltafen {
    [AddComponentMenu("Game/Objects/Health Timer")]
    [RequireComponent(typeof(DisableIntervalReceivedHandler))]
    [RequireComponent(typeof(SpriteText))]
    public class HealthTimer : MonoBehaviour {
        private SpriteText spriteText;
        private float timer = 0.0f;
        private TimeSpan ts;
        private float timerDuration = 180f;
        private string KEY = "HEALTH_TIMER";
        private string DATE_PAUSE_KEY = "HEALTH_TIMER_PAUSE_DATE";

        /// <summary>
        /// Throttles the display and save work in LateUpdate to roughly once per second.
        /// </summary>
        private float innerTimer = 0f;

        private void Start() {
            StartCoroutine(cor_Init());
        }

        private IEnumerator cor_Init() {
            // Polls every 0.2 s; spriteText and the saved timer are set only after this loop ends.
            while (!Singleton<GameController>.GetSingleton(false).GameInitialized) {
                yield return new WaitForSeconds(0.2f);
            }
            GetComponent<DisableIntervalReceivedHandler>().RegisterAction(delegate(float f) {
                OnDisableIntervalReceived(f);
            });
            spriteText = GetComponent<SpriteText>();

            // With nothing saved, the countdown starts at one full interval.
            timer = SaveManager.GetFloat(KEY, Settings.GetDisableInterval());
        }

        private void OnDisableIntervalReceived(float f) {
            int tmp = (int)f;

            // With a 180 s interval, 400 s gives 2 whole points and 40 s of remainder; a timer at
            // 30 drops to -10, which adds one more point and resets the timer to 170.
            int t1 = (int)tmp / Settings.GetDisableInterval();
            StartCoroutine(CorAddToPlayerHealth(t1));
            timer -= tmp % Settings.GetDisableInterval();
            if (timer < 0) {
                StartCoroutine(CorAddToPlayerHealth(1));
                timer = Settings.GetDisableInterval() - Mathf.Abs(timer);
            }
        }

        IEnumerator CorAddToPlayerHealth(int count) {

            // Keeps waiting only while there is no player and the game is not initialized; either
            // one ends the wait.
            while (Game.GetPlayer() == null && !Game.Initialized()) {
                yield return new WaitForSeconds(0.3f);
            }
            int baseCount = count;
            // Both bonuses give 6x, BON004 alone 2x and BON009 alone 4x, always scaled from the
            // original count.
            if (Game.GetActiveBonusManager().HasActiveBonus("BON004") && Game.GetActiveBonusManager().HasActiveBonus("BON009")) {
                count = baseCount * 6;
            }

            else {
                if (Game.GetActiveBonusManager().HasActiveBonus("BON004")) {
                    count = baseCount * 2;
                }

                if (Game.GetActiveBonusManager().HasActiveBonus("BON009")) {
                    count = baseCount * 4;
                }
            }

            Game.GetPlayerStats().AddHealth(count);

        }

        /// <summary>
        /// Applies the same multipliers as CorAddToPlayerHealth, but at once, without waiting for a
        /// player.
        /// </summary>
        private void AddPlayerHealthInGame(int count) {
            int baseCount = count;
            if (Game.GetActiveBonusManager().HasActiveBonus("BON004") && Game.GetActiveBonusManager().HasActiveBonus("BON009")) {
                count = baseCount * 6;
            }

            else {
                if (Game.GetActiveBonusManager().HasActiveBonus("BON004")) {
                    count = baseCount * 2;
                }

                if (Game.GetActiveBonusManager().HasActiveBonus("BON009")) {
                    count = baseCount * 4;
                }
            }

            Game.GetPlayerStats().AddHealth(count);
        }

        private void LateUpdate() {
            if (!Singleton<GameController>.GetSingleton(false).GameInitialized) {
                return;
            }
            innerTimer += Time.deltaTime;
            timer -= Time.deltaTime;

            if (innerTimer > 1f) {
                if (timer <= 0) {
                    //произошло учеличение здоровья
                    if (Game.GetPlayer() != null) {
                        AddPlayerHealthInGame(1);
                    }
                    // The countdown resets to a full interval even when no player exists and no
                    // point is added.
                    timer = Settings.GetDisableInterval();
                }

                TimeSpan ts = TimeSpan.FromSeconds(timer);

                int mins = ts.Minutes;
                int secs = ts.Seconds;
                string value = TextUtils.FormatTime(mins, secs);

                spriteText.Text = value;

                SaveManager.SetFloat(KEY, timer);
                // Stores missing health times the interval: max 5, health 2 and interval 180 give
                // 540.
                SaveManager.SetInt("HEALTH_INTERVAL", Math.Abs(GamePlay.GetMaxHealth() - Game.GetPlayerStats().GetHealth()) * Settings.GetDisableInterval());

                innerTimer = 0;
            }
        }
    }
}
