/*
 * Shows a panel that offers to kill an enemy in a room with a weapon from the player's other-items
 * inventory. Init stores the InitData and has Controls fill the texts, icons and button handlers.
 * Show then darkens the screen, registers PANEL_NAME as an open window and plays the bring-in
 * transition. Kill spends a weapon, kills the enemy, raises counters and hides the panel. Hide
 * undoes Show's steps in its transition callback and then destroys the panel object, whose
 * OnDestroy unloads the prefab.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;
using Veltafen.Achievments;

namespace Veltafen
{
    [RequireComponent(typeof(UIPanel))]
    [AddComponentMenu("Game/Npc/Kill Enemy Panel")]
    public class KillEnemyPanel : Singleton<KillEnemyPanel>, IPanel, IGameObject, IHudPanel<KillEnemyPanel.InitData>
    {
        public const string PANEL_NAME = "KILL_ENEMY_PANEL";

        public Controls controls;
        private InitData initData;
        /// <summary>
        /// Dark overlay owned by this panel: created in Show and destroyed only in Hide's
        /// transition callback.
        /// </summary>
        private DarkTextureManager dark = new DarkTextureManager();

        public class InitData
        {
            public EnemyData Enemy { get; set; }
            public WeaponData Weapon { get; set; }
            public int RoomId { get; set; }
        }

        [Serializable]
        public class Controls : BaseViewControls<InitData>
        {
            public SpriteText enemyNameText;
            public SpriteText enemyText;
            public SpriteBase enemyIcon;
            public SpriteText weaponNameText;
            public SpriteText weaponCountText;
            public SpriteText priceText;
            public SpriteBase moneyIcon;
            public UIButton killButton;
            public UIButton closeButton;

            private StoreDifferentElementTransaction buyTransaction = new StoreDifferentElementTransaction();

            public override void Init(InitData data, IGameObject parent)
            {
                // Runs first; data and parent, read later by OnKill and OnClose, are not assigned
                // anywhere in this class.
                base.Init(data, parent);

                enemyNameText.Text = data.Enemy.GetName();
                enemyText.Text = data.Enemy.GetDbText();
                enemyIcon.SetTex(data.Enemy.GetInfoTexture());

                weaponNameText.Text = data.Weapon.GetName();
                // Shows the count held when the panel opens; it is refreshed again only after a
                // purchase made through Kill.
                weaponCountText.Text = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Weapon.GetId()).ToString();
                priceText.Text = data.Weapon.GetPrice().ToString();

                // Gold prices get the gold icon; every other money type falls through to the
                // silver icon.
                if (data.Weapon.GetMoneyType() == MoneyType.gold)
                {
                    moneyIcon.SetTex(TexturesHolder.GetGold2Texture());
                }
                else
                {
                    moneyIcon.SetTex(TexturesHolder.GetSilverTexture());
                }

                killButton.SetValueChangedDelegate(OnKill);
                closeButton.SetValueChangedDelegate(OnClose);

                // Tutorial hook: the arrow is placed only for the room-time enemy while quest
                // MQ0004 runs; OnKill and OnClose remove it.
                if (data.Enemy.GetId() == EnemyManager.ROOM_TIME_ENEMY_ID && Game.GetQuestManager().GetQuest("MQ0004").IsRunning())
                {
                    Game.GetManualManager().GetMQ0004Controller().CreateArrowOnEnemyKillPanel();
                }
            }

            /// <summary>
            /// Blanks the views and detaches both handlers, so a press after Reset reaches neither
            /// OnKill nor OnClose.
            /// </summary>
            public override void Reset()
            {
                enemyNameText.Text = string.Empty;
                enemyText.Text = string.Empty;
                enemyIcon.SetTex(TexturesHolder.GetTransparentTexture());
                weaponNameText.Text = string.Empty;
                weaponCountText.Text = string.Empty;
                priceText.Text = string.Empty;
                moneyIcon.SetTex(TexturesHolder.GetTransparentTexture());
                killButton.SetValueChangedDelegate(null);
                closeButton.SetValueChangedDelegate(null);
            }

            // the enemy is killed with its weapon; without one the weapon is offered for sale
            private void OnKill(IUIObject btn)
            {
                // Without the weapon no kill happens: the purchase flow runs, its callback only
                // refreshes the count, and the player must press Kill again.
                if (!Game.GetInventoryManager().GetOtherManager().HasItem(data.Weapon.GetId()))
                {
                    buyTransaction.Transaction(data.Weapon, delegate()
                    {
                        weaponCountText.Text = Game.GetInventoryManager().GetOtherManager().GetItemCount(data.Weapon.GetId()).ToString();
                    });
                    return;
                }

                // One weapon is spent per kill, before EnemyManager kills the enemy.
                Game.GetInventoryManager().GetOtherManager().RemoveItem(data.Weapon.GetId(), 1);

                string enemyId = data.Enemy.GetId();

                Singleton<EnemyManager>.GetSingleton(false).KillEnemy(enemyId, data.RoomId);

                Game.GetGameCountersManager().IncreaseCounter(GameCountersManager.AC_KILL_N_ENEMIES, 1);
                // Per-enemy counter key: an enemy id X gives the key AC_KILL_N_X, raised alongside
                // the total kill counter.
                Game.GetGameCountersManager().IncreaseCounter("AC_KILL_N_" + enemyId, 1);

                Singleton<MSManager>.GetSingleton(false).GetMS001().KillEnemyOnStage7();

                // The tutorial step runs in the hide callback, which Hide calls before destroying
                // the object, and only if MQ0004 is still running at that point.
                parent.GetGameObject().GetComponent<KillEnemyPanel>().Hide(delegate(object t)
                {
                    if (enemyId == EnemyManager.ROOM_TIME_ENEMY_ID && Game.GetQuestManager().GetQuest("MQ0004").IsRunning())
                    {
                        Game.GetManualManager().GetMQ0004Controller().DestroyArrowOnEnemyKillPanel();
                        Game.GetManualManager().GetMQ0004Controller().EnemyE0001WasKilled();
                    }
                });
            }

            private void OnClose(IUIObject btn)
            {
                // Unlike Init and OnKill, closing drops the arrow for the room-time enemy without
                // checking whether MQ0004 is running.
                if (data.Enemy.GetId() == EnemyManager.ROOM_TIME_ENEMY_ID)
                {
                    Game.GetManualManager().GetMQ0004Controller().DestroyArrowOnEnemyKillPanel();
                }

                parent.GetGameObject().GetComponent<KillEnemyPanel>().Hide(null);
            }
        }

        public void Init(InitData initData)
        {
            this.initData = initData;
            controls.Init(initData, this);
        }

        public InitData GetInitData()
        {
            return initData;
        }

        public void Show(Action completeAction)
        {
            dark.Create(new Vector3(0, 0, -34f));
            Game.GetWindowState().AddWindow(PANEL_NAME);
            // Registered before StartTransition so the caller's action is in place when the
            // bring-in transition reports back; a null action is skipped.
            GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
            {
                if (completeAction != null)
                {
                    completeAction();
                }
            });

            SoundManager soundManager = Singleton<SoundManager>.GetSingleton(false);
            // The sound manager may be absent; the panel then opens silently.
            if (soundManager)
            {
                soundManager.PlayWindowAppear();
            }

            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        public void Hide(Action<object> completeAction)
        {
            // Teardown waits for the dismiss transition: the window entry and overlay stay until
            // then, and completeAction runs before the object is destroyed.
            GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();
                if (completeAction != null)
                {
                    completeAction(null);
                }
                Destroy(gameObject);
            });

            SoundManager soundManager = Singleton<SoundManager>.GetSingleton(false);
            if (soundManager)
            {
                soundManager.PlayWindowDisappear();
            }

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        void OnDestroy()
        {
            controls = null;
            dark = null;
            PrefabsHolder.UnloadKillEnemyPanelPrefab();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
