// Stand-in for UnityEngine.Application (Unity engine): scene loading through the host's scene table, paths, platform, quit.
using System;
using System.IO;

namespace UnityEngine
{

    public static class Application
    {
        internal static bool loadingLevel;
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static bool isLoadingLevel => loadingLevel;

        internal static void Reset() { loadingLevel = false; loadedLevelName = ""; loadedLevel = 0; }

        public static void LoadLevel(string name) => Engine.RequestLoad(name, Engine.SceneNames.IndexOf(name), null);
        public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.RequestLoad(name, Engine.SceneNames.IndexOf(name), op); return op; }

        // Engine.Reset's folder, else UNITY_PERSISTENT_DATA_PATH, else a folder beside the working directory.
        public static string persistentDataPath
        {
            get
            {
                string path = Engine.persistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string cwd = Directory.GetCurrentDirectory().TrimEnd('/');
                    path = Path.Combine(Path.GetDirectoryName(cwd) ?? cwd, Path.GetFileName(cwd) + "-persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static RuntimePlatform platform => Engine.Platform;
        /// <summary>
        /// This is always English here, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static void Quit() { Debug.Log("[Engine] Application.Quit"); Engine.QuitRequested = true; }
        /// <summary>
        /// This only logs, whereas Unity opens the URL in the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[Engine] OpenURL " + url);

        // A blank PNG of the screen's size under persistentDataPath.
        public static void CaptureScreenshot(string filename) => CaptureScreenshot(filename, 1);
        /// <summary>
        /// superSize is ignored here, whereas Unity multiplies the capture resolution by it.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) =>
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
    }
}
