/*
 * Shows the social panel with Wall, Friends and Players tabs. Create locks input and starts a
 * request chain under a wait object: first random users are requested, and when they arrive the
 * player's wall is requested. A wall carrying the player's id counts as success. On success, input
 * is unlocked and, if no other window is open, the panel is created off-screen, shown, and ten
 * frames later switched to the requested tab and moved into place. Failure or timeout only unlocks
 * input. Show and Hide register the window, manage the dark layer, play sounds and transitions,
 * and destroy the panel at the end of Hide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Veltafen.Data;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Network/Network Panel")]
    [RequireComponent(typeof(UIPanel))]
    public class NetworkPanel : Singleton<NetworkPanel>, IPanel, IHudPanel<object>
    {
        public const string PANEL_NAME = "NETWORK_PANEL";
        public enum OpenedTab
        {
            Wall,
            Friends,        
            Players               
        }



        public WallPanel wallPanel;
        /// <summary>
        /// Becomes true at the end of the show transition and false at the end of the hide
        /// transition, not when either call is made.
        /// </summary>
        private bool visible = false;
        private DarkTextureManager dark = new DarkTextureManager();
    
        [SerializeField]
        private UIPanelTab wallTab, friendsTab, playersTab;

        private OpenedTab currentOpenedTab = OpenedTab.Wall;
    
        public bool IsVisible()
        {
            return visible;
        }
    
        public void SetCurrentOpenedTab(OpenedTab tab)
        {
            currentOpenedTab = tab;
        }


        /// <summary>
        /// Records the tab and sets that tab control's Value to true to select it.
        /// </summary>
        public void OpenTab(OpenedTab tab)
        {
            Debug.Log("opened tab: " + tab);
            
            switch(tab)
            {
            case OpenedTab.Wall:
            {
                currentOpenedTab = OpenedTab.Wall;
                wallTab.Value = true;
            }
                break;
            case OpenedTab.Friends:
            {
                currentOpenedTab = OpenedTab.Friends;
                friendsTab.Value = true;            
            }
                break;        
            case OpenedTab.Players:
                {
                    currentOpenedTab = OpenedTab.Players;
                    playersTab.Value = true;
                }
                break;
            }

        }

        /// <summary>
        /// Nothing to initialize; Load passes null.
        /// </summary>
        public void Init(object initData)
        {
        
        }

        public void Show(Action completeAction = null)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

            dark.Create(new Vector3(0, 0, transform.position.z + 1.0f));


            GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
            {
                if (completeAction != null)
                {
                    completeAction();
                }

                visible = true;
                // DontRequireReceiver means no error is raised if nothing on the wall panel
                // handles this message.
                wallPanel.gameObject.SendMessage("NetworkPanelWasShown", SendMessageOptions.DontRequireReceiver);
            });


            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
            }

            GetComponent<UIPanel>().StartTransition("Bring In Forward");
        }

        public void Hide(Action<object> completeAction)
        {
            // This stops a _VerifyNetConnection coroutine only if it was started by name, and does
            // nothing when none is running.
            StopCoroutine("_VerifyNetConnection");

            // Removes the arrows with these ids so they do not outlive the panel.
            ManualArrow.DestroyArrow(112);
            ManualArrow.DestroyArrow(113);

            GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                dark.Destroy();

                if (completeAction != null)
                {
                    completeAction(null);
                }

                visible = false;


                Singleton<MemoryManager>.GetSingleton(false).Unload();

                Destroy(gameObject);
            });

            if (Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }

        void OnDestroy()
        {
            dark = null;

            wallPanel = null;
            wallTab = null;
            friendsTab = null;
            playersTab = null;

            PrefabsHolder.UnloadNetworkPanelPrefab();
        }

        #region BackgroundCoroutinesImplementation

        /// <summary>
        /// Checks once per second. Only on iPhone, when there is no internet access, it hides the
        /// panel and shows the connection error. Hide stops this loop by name.
        /// </summary>
        IEnumerator _VerifyNetConnection()
        {
            while (true)
            {
                yield return new WaitForSeconds(1);

                if( (Application.platform == RuntimePlatform.IPhonePlayer) && NetworkSystem.IsInternetAccess == false)
                {
                    NetworkPanel.GetSingleton(false).Hide(null);
                    HUDPanel.GetSingleton(false).ShowInternetConnectionError();
                }
            }
        }


        #endregion

        #region static part of class

        public static void Create(OpenedTab tab)
        {
            NetworkPanel.Load(tab);
        }

        private static void Load(OpenedTab tab)
        {
            // Input stays locked until the success, failure or timeout callback of the wait object
            // runs.
            Game.GetGameState().SetInputLocked(true);

            Action OnSessionIsValid = delegate()
            {
                Game.GetGameState().SetInputLocked(false);


                // If another window opened in the meantime, no panel is created; input is still
                // unlocked.
                if (Game.GetWindowState().ExistWindows() == false)
                {

                    // The panel starts far off-screen at y 5000 and is moved to its visible
                    // position only after the frame delay below.
                    GameObject panel = (GameObject)GameObject.Instantiate(PrefabsHolder.GetNetworkPanelPrefab(), new Vector3(0.0f, 5000.0f, -30.0f), Quaternion.identity);
                    panel.GetComponent<NetworkPanel>().Init(null);
                    //need to wait some frames otherwise the position of the panel is not setted correctly
                    panel.GetComponent<NetworkPanel>().Show(delegate()
                    {
                        Singleton<GameController>.GetSingleton(false).ExecuteAfterFrames(delegate()
                        {
                            // Open the appropriated tab
                            NetworkPanel.GetSingleton(false).OpenTab(tab);

                            //move the pane to the target position
                            NetworkPanel.GetSingleton(false).transform.localPosition = new Vector3(0.0f, 120.0f, -30.0f);
                        }, 10);
                    });

                }
            };


            {
                GameObject waitOp = (GameObject)GameObject.Instantiate(PrefabsHolder.GetWaitOperationObjectPrefab(), new Vector3(0.0f, 0.0f, -100.0f), Quaternion.identity);


                // Only a wall whose id matches the player's id completes the wait object
                // successfully; any other wall, or a failed read, fails it.
                waitOp.AddComponent<WallReceivedHandler>().RegisterAction(delegate(Wall wall)
                {
                    if (wall.GetId() == Game.StorageManager.GetUserManager().GetPlayerId())
                    {
                        waitOp.GetComponent<WaitOperationObject>().OnSuccess();
                    }
                    else
                    {
                        waitOp.GetComponent<WaitOperationObject>().OnFail();
                    }
                
                }, delegate
                {
                    waitOp.GetComponent<WaitOperationObject>().OnFail();
                });




                // The second step of the chain: random users arriving triggers the wall read for
                // the player.
                waitOp.AddComponent<RandomUsersReceivedHandler>().RegisterAction(delegate(List<UserData> lst)
                {
                    NetworkSystem.Instance.ReadWall(Game.StorageManager.GetUserManager().GetPlayerId());
                }, delegate
                {
                    waitOp.GetComponent<WaitOperationObject>().OnFail();
                });



                // Success runs OnSessionIsValid. Failure and the 30 second timeout only log and
                // unlock input. The chain is started by the GetRandomUsers request after this
                // setup.
                waitOp.GetComponent<WaitOperationObject>().Init(OnSessionIsValid, delegate
                {
                    Debug.Log("fail operation");
                    Game.GetGameState().SetInputLocked(false);

                }, delegate
                {
                    Debug.Log("timeout operation");
                    Game.GetGameState().SetInputLocked(false);
                }, 30.0f);


                //send request for user data 
                NetworkSystem.Instance.GetRandomUsers();
            }
        }

        #endregion


    }
}
