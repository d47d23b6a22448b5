/*
 * Counts down to the next automatic refresh of the random-player list and offers a paid reload
 * button. Update runs every frame. Once the stored update time is older than the configured
 * interval, it restamps the time, opens a wait object and requests new random users, then passes
 * them to the PlayersPanel if it still exists. Every frame it redraws the countdown. The reload
 * button passes the fixed price and currency to a ReloadPlayersTransaction. Init must run before
 * the labels and button are used; PlayersPanel does this through InitReloadSystem.
 */
using System;
using Veltafen.Data;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    public class ReloadPlayersSystem : MonoBehaviour
    {
        public SpriteText timerText;
        public SpriteText priceText;
        public SpriteBase moneyTypeSprite;
        public UIButton reloadButton;
        
        /// <summary>
        /// Fixed currency and price shown in the labels and sent with the transaction; Init uses
        /// the gold texture for gold and the silver texture for any other type.
        /// </summary>
        private DataResources.MoneyType reloadMoneyType = DataResources.MoneyType.gold;
        private int reloadPrice = 3;
        
        private ReloadPlayersTransaction transaction = new ReloadPlayersTransaction();

        public void Init()
        {
            timerText.Text = "00:00:00";
            priceText.Text = reloadPrice.ToString();

            if (reloadMoneyType == DataResources.MoneyType.gold)
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetGoldTexture());
            }
            else
            {
                moneyTypeSprite.SetTex(TexturesHolder.GetSilverTexture());
            }
            
            reloadButton.SetValueChangedDelegate(OnReloadButton);
        }

        private void Update()
        {
            TimeSpan diff = DateTime.Now - Game.GetGameState().GetPlayersUpdateTime();

            // Same rule as PlayersPanel.IsNeedReloadPlayers. The time is restamped before the
            // request, so the request fires once per interval rather than every frame while it is
            // in flight.
            if (diff.TotalSeconds > NetworkSettings.GetUpdatePlayersInterval())
            {
                Game.GetGameState().SetPlayersUpdateTime(DateTime.Now);
                GameObject waitObjectPrefab = (GameObject)Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0.0f, 0.0f, -200.0f), Quaternion.identity);
                WaitOperationObject op = waitObjectPrefab.GetComponent<WaitOperationObject>();
                waitObjectPrefab.AddComponent<RandomUsersReceivedHandler>().RegisterAction((lst) =>
                {
                    // The panel may be gone by the time users arrive; both checks keep Init from
                    // being called on a missing panel.
                    if (Singleton<PlayersPanel>.GetSingleton(false) && Singleton<PlayersPanel>.GetSingleton(false).gameObject)
                    {
                        Singleton<PlayersPanel>.GetSingleton().Init(lst);
                    }
                    
                    op.OnSuccess();
                }, () => { op.OnFail(); });
                op.Init(null, null, null, 30);

                NetworkSystem.Instance.RequestNewRandomUsers();
            }

            timerText.Text = GetTimerText();
        }

        /// <summary>
        /// Remaining seconds are the stored time plus the interval minus now, truncated toward
        /// zero; e.g. an interval of 3600 with the last update 3000 seconds ago gives 600, which
        /// splits into 0 h 10 min 0 s.
        /// </summary>
        private string GetTimerText()
        {
            DateTime lastUpdate = Game.GetGameState().GetPlayersUpdateTime().AddSeconds(NetworkSettings.GetUpdatePlayersInterval());
            int leftSeconds = (int) (lastUpdate - DateTime.Now).TotalSeconds;

            int hours, mins, secs;
            Utils.Sec2HMS(leftSeconds, out hours, out mins, out secs);

            return TextUtils.FormatTime(hours, mins, secs);
        }
        
        private void OnReloadButton(IUIObject btn)
        {
            transaction.Transaction(new ReloadPlayersTransaction.ShopInitData() {Price = reloadPrice, MoneyType = reloadMoneyType});
        }
    }
}
