/*
 * Fills a sender name label and an avatar icon, either from a UserData or directly from a wall
 * entry's stored sender fields. A null UserData clears both fields, the same as ResetView.
 */
using System.Timers;
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Network;
using UnityEngine;

namespace Veltafen
{
    [AddComponentMenu("Network/Wall/Wall Entry Sender View")]
    public class WallEntrySenderView : MonoBehaviour, IGameObject, IDataView<UserData>
    {
        [System.Serializable]
        public class Controls : IViewControls<UserData>
        {
            public SpriteText playerName;

            public SpriteBase playerIcon;

            /// <summary>
            /// Null falls back to Reset, which blanks the name and shows the transparent texture
            /// instead of reading from a missing user.
            /// </summary>
            public void Init(UserData data, IGameObject parent)
            {
                if (data != null)
                {
                    playerName.Text = data.GetName();
                    playerIcon.SetTex(Res.GetAvaManager().GetTexture(data.GetAvatarId()));
                }
                else
                {
                    Reset();
                }
            }

            /// <summary>
            /// Reads the name and avatar id stored on the entry, so it does not depend on the
            /// friends list; wallEntry must not be null.
            /// </summary>
            public void Init(IWallEntry wallEntry)
            {
                playerName.Text = wallEntry.GetSenderName();
                playerIcon.SetTex(Res.GetAvaManager().GetTexture(wallEntry.GetSenderAvatar()));
            }

            public void Reset()
            {
                playerName.Text = string.Empty;
                playerIcon.SetTexture(TexturesHolder.GetTransparentTexture());
            }
        }

        public Controls controls;

        public void Init(UserData data)
        {
            controls.Init(data, this);
        }

        public void Init(IWallEntry we)
        {
            controls.Init(we);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
