/*
 * Drives a purchase scene. About 0.4 seconds after a level loads, it clears all registered windows
 * and sets the store manager's OnPanelCreate flag. An on-screen "Load Main" button, and any change
 * of application focus, load the "map_FirstFloor" scene.
 */
using Veltafen.DataResources;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen
{
    public class PurcharesScene : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }

        private IEnumerator OnLevelWasLoaded(int lvl)
        {
            yield return new WaitForSeconds(0.4f);
            Game.GetWindowState().RemoveAllWindows();
            Singleton<GameStoreManager>.GetSingleton().OnPanelCreate = true;
        }

        private void OnGUI()
        {
            if (GUI.Button(new Rect(200f, 300f, 100f, 50f), "Load Main"))
                Application.LoadLevel("map_FirstFloor");
        }

        /// <summary>
        /// The focus parameter is not read, so both gaining and losing focus load the map 0.6
        /// seconds later.
        /// </summary>
        private IEnumerator OnApplicationFocus(bool pause)
        {
            yield return new WaitForSeconds(0.6f);
            Application.LoadLevel("map_FirstFloor");
            yield return new WaitForSeconds(0.1f);
        }
    }
}
