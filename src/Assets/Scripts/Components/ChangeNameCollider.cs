/*
 * Turns taps on this object's collider into a player-name edit. In standalone builds a tap opens
 * the profile panel; otherwise it opens a text dialog whose OK action trims, shortens and saves
 * the new name.
 */
using Veltafen;
using System;
using UnityEngine;

namespace Veltafen {
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(InputHandler))]
    [AddComponentMenu("Game/Objects/Change Name Collider")]
    public class ChangeNameCollider : MonoBehaviour {

        void Start() {
            // The GUID suffix makes the name unique, because the tap test compares the main-camera
            // raycast hit by name.
            name += Guid.NewGuid().ToString();

            if (!CrSettings.EnableStandaloneBuild) {
                GetComponent<InputHandler>().RegisterAction(delegate(Vector2 pos) {
                    OnTouch(pos);
                });
            }
            else {
                GetComponent<InputHandler>().RegisterAction(delegate(Vector2 pos) {
                    OnTouch2(pos);
                });
            }
        }

        private void OnTouch(Vector2 pos) {
            // Acts only when the raycast hits this object and no window is registered as open.
            if (SceneUtils.MainCameraRaycastName(pos) == name && !Game.GetWindowState().ExistWindows()) {
                Action<string> action = delegate(string n) {
                    // Null or whitespace-only input leaves the name unchanged and skips saving.
                    if (n == null) {
                        return;
                    }
                    if (n.Trim().Length == 0) {
                        return;
                    }
                    // Only names over 10 trimmed characters are trimmed and cut: "  Alexander the
                    // Great " becomes "Alexander "; shorter input is stored untrimmed, so " Bob "
                    // keeps its spaces.
                    if (n.Trim().Length > 10) {
                        n = n.Trim().Substring(0, 10);
                    }
                    Game.GetPlayerStats().SetName(n);
                    if (Game.StorageManager.PlayerInitialized()) {
                        String name = Game.GetPlayerStats().GetName();
                        int level = Game.GetPlayerStats().GetLevel();
                        int avatar = Game.GetPlayerStats().GetAvatar();
                    }
                    else {
                        Debug.LogError("user not initialized");
                    }
                    // Saves after every accepted name, whether or not storage reports the player
                    // initialized.
                    Game.Save();
                };
                var data = new TextFieldDialog.Data {
                    DialogTitle = "Change name",
                    PositiveButtonText = "Ok",
                    InitialText = Game.GetPlayerStats().GetName(),
                    PositiveAction = action,
                    NegativeAction = null
                };
                TextFieldDialog.Create(data);
            }
        }

        private void OnTouch2(Vector2 pos) {
            if (SceneUtils.MainCameraRaycastName(pos) == name && !Game.GetWindowState().ExistWindows()) {
                ProfilePanel.Create();
            }
        }

    }
}
