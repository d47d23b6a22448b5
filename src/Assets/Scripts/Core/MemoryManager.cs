/*
 * Keeps one MemoryManager alive across scene loads and holds debugging helpers for asset memory.
 * The first instance to run Awake sets a static flag and persists, and any later instance destroys
 * its own GameObject. Unload is the public entry point: it starts a coroutine that waits a second,
 * runs a managed garbage collection, then asks Unity to unload unused assets. The other coroutines
 * and IMGUI helpers log or display object counts, cycle a static group index and compare two
 * texture lists, sharing assets_count, group_name and group_number with the GUI drawing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Veltafen;
using UnityEngine;

namespace Veltafen
{
    public class MemoryManager : Singleton<MemoryManager>
    {
        /// <summary>
        /// Text drawn under the asset-info button; it stays empty until the button is pressed and
        /// then keeps the last count.
        /// </summary>
        private string assets_count = String.Empty;
        private string group_name = String.Empty;
        /// <summary>
        /// Public and static so other code can read the selected group; SwitchSearchGroupNumber
        /// keeps it in 0..9 and displays it as 1..10.
        /// </summary>
        public static int group_number = 0;

        public MemoryManager()
        {
        }

        /// <summary>
        /// Static, so the value outlives any single instance and tells every later Awake that a
        /// persistent instance has already been set up for this run.
        /// </summary>
        private static bool started = false;

        private void Awake()
        {
            if (!started)
            {
                started = true;
                // Keeps the first instance when scenes change; without it the flag would stay true
                // after that object is gone, and every later instance would destroy itself.
                GameObject.DontDestroyOnLoad(gameObject);
            }
            else
            {
                // A duplicate removes its whole GameObject, not only this component, so other
                // components on that object are lost too.
                Destroy(gameObject);
            }
        }

        private void OnEnable()
        {
        }


        private void OnGUI()
        {
        }

        private IEnumerator UnloadDeadStuff()
        {
            Debug.Log("Startunloading Count" + Resources.FindObjectsOfTypeAll(typeof (UnityEngine.Object)).Length);
            Debug.Log("Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
            Debug.Log("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
            Debug.Log("Meshes " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
            Debug.Log("Materials " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
            Debug.Log("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
            Debug.Log("Components " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length);

            // Suspends the coroutine until the unload operation finishes, so the second block of
            // counts shows the state after unloading.
            yield return Resources.UnloadUnusedAssets();

            Debug.Log("stopunloading Count" + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
            Debug.Log("Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
            Debug.Log("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
            Debug.Log("Meshes " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
            Debug.Log("Materials " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
            Debug.Log("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
            Debug.Log("Components " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
        }

        private void ShowAssetInfoButton()
        {
            if(GUI.Button(new Rect(Screen.width - 100, 0, 100, 20), "Show Asset Info"))
            {
                // Counts every loaded UnityEngine.Object, including assets and hidden objects
                // outside the scenes, and keeps the text until the next press.
                assets_count = "Count " + Resources.FindObjectsOfTypeAll(typeof (UnityEngine.Object)).Length;
            }

            GUI.TextArea((new Rect(Screen.width - 100, 20, 100, 20)), assets_count);
        }

        private void ShowSearchGroupNumber()
        {
            if(GUI.Button(new Rect(Screen.width - 100, 0, 100, 40), "Show Group"))
            {

                if(FindObjectOfType(typeof(SearchGroup)) != null)
                {
                    // Takes four characters starting at index 13 of the first SearchGroup's object
                    // name; a name shorter than 17 characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    group_name = (FindObjectOfType(typeof(SearchGroup)) as SearchGroup).name.Substring(13, 4);
                }
            }

            GUI.Box((new Rect(Screen.width - 100, 40, 100, 20)), group_name);
        }

        private void SwitchSearchGroupNumber()
        {
            if(GUI.Button(new Rect(Screen.width - 100, 0, 100, 40), "Switch Group"))
            {
                // Outside a map or hallway scene the button is still drawn, but a press leaves the
                // index unchanged.
                if(SceneUtils.IsMap() || SceneUtils.IsHallway())
                {
                    group_number++;
                    // Wraps after ten groups: from 9 the increment gives 10, which resets to 0,
                    // shown below as 1.
                    if(group_number > 9)
                    {
                        group_number = 0;
                    }
                }
            }

            GUI.TextArea((new Rect(Screen.width -50, 40, 50, 40)), (group_number+1).ToString());

        }

        private void ShowDeadStuffButton()
        {
            if(GUI.Button(new Rect(0, 0, 100, 40), "Unload"))
            {
                StartCoroutine(UnloadDeadStuff());
            }

        }

        private void CleanMemory()
        {
            bool flag;
            int deleted_count = 0;

            // Resources.FindObjectsOfTypeAll also returns loaded assets and hidden objects, so
            // this list can be longer than the second one.
            UnityEngine.Object[] first = Resources.FindObjectsOfTypeAll(typeof(Texture));

            UnityEngine.Object[] second = SceneUtils.FindObjectsOfType<Texture>();

            // Each texture in the first list is compared with every entry of the second; a texture
            // with no identical entry is logged and counted, and it stays loaded.
            for(int i = 0; i < first.Length; i++)
            {
                flag = false;

                for(int j = 0; j < second.Length; j++)
                {
                    if(first[i] == second[j])
                    {
                        flag = true;
                    }
                }

                if(!flag)
                {
                    Debug.Log("DELETE " + first[i]);
                    deleted_count++;
                }
            }

            Debug.Log("list 1  " + first.Length);
            Debug.Log("list 2  "  + second.Length);

            Debug.Log("Total Deleted " + deleted_count );
        }

        private IEnumerator ReloadResources()
        {
            // Repeats until the coroutine is stopped or its GameObject is disabled or destroyed: a
            // 5 s wait, an unload of unused assets, then 0.5 s, so a pass starts about every 5.5 s
            // plus unload time.
            while (true)
            {
                Debug.Log("ReLOAD");
                yield return new WaitForSeconds(5.0f);
                yield return Resources.UnloadUnusedAssets();
                yield return new WaitForSeconds(0.5f);
            }
        }
        
        private IEnumerator UnloadAssets()
        {
            yield return new WaitForSeconds(1.0f);
            // The managed collection runs before the asset unload, and the one-second wait above
            // delays both after Unload is called.
            GC.Collect();    
            yield return Resources.UnloadUnusedAssets();
        }
        

        public void Unload()
        {
            // Returns at once; the work runs as a coroutine on this MonoBehaviour, so it stops if
            // the object is disabled or destroyed before it finishes.
            StartCoroutine(UnloadAssets());
        }
    }
}
