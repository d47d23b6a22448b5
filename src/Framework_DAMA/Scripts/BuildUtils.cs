/*
 * Holds constant asset folder paths and two properties that read the current platform and size
 * names from SettingsAdvert on every access. For a platform named X, currentPlatformStorageFolder
 * gives "Assets/Sources/Resources/Platform/X".
 */
using UnityEngine;
using Veltafen.DataResources;


namespace Veltafen
{
    public class BuildAdvert
    {
        /// <summary>
        /// This is a static array, not a const, so every caller shares the same instance and could
        /// change its entries.
        /// </summary>
        public static string[] DirectoriesPrefabRes = new string[] { "Panels", "Dialogs" };

        public const string mainStorageFolder = "Assets/Sources/Resources/Main";
        public const string platformStorageFolder = "Assets/Sources/Resources/Platform";

        public const string mainRecourcesFolder = "Assets/Resources";
        
        public static string currentPlatformStorageFolder
        {
            get { return platformStorageFolder + "/" + SettingsAdvert.NameCurrentPlatform; }
        }

        public static string currentPrefix
        {
            // The prefix is the current size name itself, with nothing added to it.
            get { return SettingsAdvert.NameCurrentSize; }
        }

    }

    

    public class BuildUtils
    {
        public static void LoadMainPrefabs()
        {
        }

        public static void LoadPlatformPrefabs()
        {
        }

    }
}
