/*
 * Creates one object from a prefab path at a stored start position. Info must run before Run,
 * because Run starts a coroutine that builds the path from the fields Info set, places the new
 * object and then waits moveTime plus stopTime seconds.
 */
using UnityEngine;
using System.Collections;

namespace Veltafen {
    public class MoveObjectOnCentrAndAndLeft : MonoBehaviour {

        private string prefabLocationFolderInResources;
        private string prefabName;

        private Vector3 startPosition;
        private Vector3 stopPosition;
        private Vector3 endPosition;

        private float moveTime;
        private float stopTime;

        GameObject obj;

        public void Info(string folderInResources, string prefab, Vector3 startPosition, Vector3 stopPosition, Vector3 endPosition,
             float time, float stopTime) {
            prefabLocationFolderInResources = folderInResources;
            prefabName = prefab;
            this.startPosition = startPosition;
            moveTime = time;
            this.endPosition = endPosition;
            this.stopTime = stopTime;
            this.stopPosition = stopPosition;
        }

        private GameObject LoadObgect() {
            // The path is the folder and the prefab name joined by a slash, so "Ui" and "Logo"
            // give "Ui/Logo".
            GameObject tmpObj = Utils.CreateObject(prefabLocationFolderInResources + "/" + prefabName);
            tmpObj.transform.localPosition = startPosition;
            return tmpObj;
        }

        IEnumerator LoadSpleshScreen() {
            // The object exists from the coroutine's first step; the wait starts only after it is
            // placed.
            obj = LoadObgect();
            yield return new WaitForSeconds(moveTime + stopTime);
        }

        private void Load() {
            StartCoroutine(LoadSpleshScreen());
        }

        public void Run() {
            Load();
        }


    }
}
