/*
 * Static helpers that return fixed strings, Resources paths chosen from the GameSettings and
 * CrSettings flags, a backslash-separated data path, and a banner height scaled from the main
 * camera.
 */
using UnityEngine;
using System.Text;


namespace Veltafen
{
    public class PathManager
    {
        public const string Company = "WelvevelGames";
        public const string AppName = "DarkAsylumMysteryAdventure";

        #region getter

        public static bool DebugLoc
        {
            get { return false; }
        }

        public static string ScreenShotText
        {
            get { return "Screenshots save in folder Pictures/Sherlock Holms Screenshots/"; }
        }

        #endregion

        public static string TakePath()
        {
            string dataPath = Application.dataPath;

            // Example: "C:/Games/Data" becomes "C:\Games\Data".
            StringBuilder sb = new StringBuilder(dataPath);
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i] == '/')
                    sb[i] = '\\';
            }
            return sb.ToString();
        }

        public static string getHudPanelPath()
        {
            // Network off wins over HD and always gives ListLocal; with network on, HD picks
            // ListNetwork and otherwise ListNormal.
            if (!GameSettings.EnableNetworkFeature)
                return "Panels/HUDPanel/ListLocal";
            if (CrSettings.EnableHDBuild)
                return "Panels/HUDPanel/ListNetwork";
            else
                return "Panels/HUDPanel/ListNormal";
        }

        public static string getProfilePanelPath()
        {
            // Only the Standalone platform gets the Profile prefab; every other platform uses
            // Avatar.
            if (!CrSettings.EnableStandaloneBuild)
                return "Prefabs/HUD/Avatar";
            else
                return "Prefabs/HUD/Profile";
        }


        public static int Wp8HeightBanner
        {
            get
            {
                float sceneHeight = 480;
                float cameraSize = Camera.main.orthographicSize * 2;

                Debug.Log("Scene height = " + cameraSize + "Screen height = " + sceneHeight);
                // An orthographic size of 5 gives a camera height of 10, so 10 * 80 / 480 ≈ 1.67,
                // which the int cast truncates to 1; Camera.main must exist.
                float bannerHeight = (cameraSize * 80) / sceneHeight;
                Debug.Log("height Banner = " + bannerHeight);
                return (int)bannerHeight;
            }
        }
    }
}
