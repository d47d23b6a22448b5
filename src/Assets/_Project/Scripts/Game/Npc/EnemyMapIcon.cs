/*
 * Map icon that carries an enemy's data and room. When no window is open, it opens an info dialog
 * with the enemy's name, text and texture.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/Npc/Enemy Map Icon")]
    public class EnemyMapIcon : MonoBehaviour, IEnemyIcon
    {
        private EnemyData data;
        private int roomId;

        public void Init(EnemyData data, int roomId)
        {
            // A GUID suffix makes the object name unique, so lookups by name can tell icons apart.
            name += System.Guid.NewGuid().ToString();
            this.data = data;
            this.roomId = roomId;
        }

        #region IEnemyIcon implementation

        public EnemyData GetData()
        {
            return data;
        }
        public int GetRoomId()
        {
            return roomId;
        }

        /// <summary>
        /// The dialog opens only when no window is already open, so repeated taps do not stack
        /// dialogs.
        /// </summary>
        public void ShowInfo()
        {
            if (!Game.GetWindowState().ExistWindows())
            {
                var dialogData = new InfoIconDialog.Data()
                {
                    Title = data.GetName(),
                    Text = data.GetDbText(),
                    Icon = data.GetInfoTexture(),
                    CloseAction = null
                };

                InfoIconDialog.Create(dialogData);
            }
        }

        #endregion
    }
}
