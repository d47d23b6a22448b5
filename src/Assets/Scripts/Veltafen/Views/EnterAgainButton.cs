/*
 * A button on the exit-room screen that starts the same location again for its health cost.
 * Controls.Init shows the health needed at the player's current rank there and binds the click to
 * OnEnterAgain, and Reset unbinds it. On click, the last search result is first reported through
 * XCODE when that singleton exists. If the player has enough health, it is deducted, the room
 * rewards are granted through the ExitRoomPanel's manager, and the panel hides before the scene
 * loads; otherwise the food shop opens.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/EnterRoom/Enter Again Button")]
    [RequireComponent(typeof(UIButton))]
    public class EnterAgainButton : MonoBehaviour, IGameObject, IDataView<Location>
    {
        [System.Serializable]
        public class Controls : BaseViewControls<Location>
        {
            public SpriteBase healthIcon;

            public SpriteText healthCount;

            public override void Init(Location data, IGameObject parent)
            {
                base.Init(data, parent);
                healthIcon.SetTex(TexturesHolder.GetHealthTexture());

                // Both the shown cost and the charge in OnEnterAgain come from GetReqHealth at the
                // player's current rank in this location, so they match only while that rank stays
                // the same.
                healthCount.Text = data.GetReqHealth(Game.GetPlayerLocationsManager().GetLocationRank(data.GetId())).ToString();

                parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(OnEnterAgain);
            }

            public override void Reset()
            {
                healthIcon.SetTex(TexturesHolder.GetTransparentTexture());

                healthCount.Text = string.Empty;

                parent.GetGameObject().GetComponent<UIButton>().SetValueChangedDelegate(null);
            }

            private void OnEnterAgain(IUIObject btn)
            {
                if (Game.GetGameState().GetLastSearchResultStatus() == SearchResultStatus.success)
                {
                    // GetSingleton(false) is checked before each use, and the stats calls are
                    // skipped when it returns nothing.
                    if(Singleton<XCODE>.GetSingleton(false)){
                        Singleton<XCODE>.GetSingleton(false).SendRoomSuccessEvent(Game.GetGameState().GetLastSearchRoomId());
                        Singleton<XCODE>.GetSingleton(false).SendRoomTime(Game.GetGameState().GetLastSearchRoomId(),Game.GetGameState().GetSearchTime());
                    }
                }
                else
                {
                    if(Singleton<XCODE>.GetSingleton(false)){
                        Singleton<XCODE>.GetSingleton(false).SendRoomFailEvent(Game.GetGameState().GetLastSearchRoomId());
                    }
                }

                LocationRank roomRank = Game.GetPlayerLocationsManager().GetLocationRank(data.GetId());
                int reqHealth = data.GetReqHealth(roomRank);
                int playerHealth = Game.GetPlayerStats().GetHealth();

                // Equal health is enough. For example, 10 health with a cost of 10 enters and
                // leaves 0, while 9 health opens the food shop and takes nothing.
                if (playerHealth >= reqHealth)
                {
                    // The scene name is captured in a local so that the Hide callback, which runs
                    // later, loads this location.
                    string lvl = data.GetScene();

                    Game.GetPlayerStats().AddHealth(-reqHealth);

                    // Rewards for the finished round are granted from the panel's init data before
                    // the panel hides.
                    Singleton<ExitRoomPanel>.GetSingleton().GetInitData().Manager.GetRoomRewards(Singleton<ExitRoomPanel>.GetSingleton().GetInitData());

                    Singleton<ExitRoomPanel>.GetSingleton().Hide((object t) =>
                    {
                        if(Singleton<XCODE>.GetSingleton(false))
                        {
                            // The location type comes from the scene active when Hide finishes,
                            // not from data, and it is read before LoadLevel changes the scene.
                            LocationType locationType = Res.GetLocationManager().GetLocationType(Singleton<SceneManager>.GetSingleton().GetSceneId());
                            Singleton<XCODE>.GetSingleton(false).SendEnterLocationTypeEvent(locationType.ToString());
                        }
                        
                        ObjectUtils.LoadLevel(lvl);
                    });
                }else
                {
                    Shop.Create(OpenedTabType.Foods);
                }
            }
        }

        public Controls controls;

        public void Init(Location data)
        {
            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
