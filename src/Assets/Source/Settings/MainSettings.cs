/*
 * Holds the framework's main settings as a ScriptableObject singleton: the serialized platform
 * list, the selected platform index and the file names used to load and save settings. On first
 * use, the static Instance loads the asset named MainSettings from a Resources folder. If none is
 * found, it creates an in-memory instance, so CurrentPlatform always has a value. The path setters
 * mark the object dirty only when the value really changes. saveXml and loadXml put the storage
 * folder in front of their file name before passing it to Utils.
 */
using System.Security;
using System.Xml.Serialization;
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.Settings
{
    /// <summary>
    /// Главные настройки предоставляемых фрэймворком сервисов
    /// Могут обишеградь какждым сервисом по отдельности и влиять на их общие параметры 
    /// </summary>
    public class MainSettings : ScriptableObject
    {
        // The name of the asset
        private const string mainSettingsAssetName = "MainSettings";

        // Relative folder path(in Assets folder) where you want to put your own scene settings asset
        private const string mainSettingsPath = "MIVIZA/Resources";

        /// <summary>
        /// Prefix for saveXml and loadXml; with the default names the path becomes
        /// MIVIZA/Resources/Storage/cs_nook.
        /// </summary>
        private const string settingsStorage = "MIVIZA/Resources/Storage/";

        // Asset name extension
        private const string mainSettingsAssetExtension = ".asset";

        private static MainSettings instance;

        /// <summary>
        /// Starts from MainAdvert.NamePlatforms; a value serialized in the asset replaces it when
        /// the asset loads.
        /// </summary>
        [SerializeField]
        private string[] listPlatform = MainAdvert.NamePlatforms;

        /// <summary>
        /// Defaults to 1, so CurrentPlatform gives the PLATFORM value 1 until SetPlatformIndex or
        /// the asset changes it.
        /// </summary>
        [SerializeField]
        private int selectedPlatformIndex = 1;

        [SerializeField]
        private string pathLoad = "cs_nook";

        [SerializeField]
        private string pathSave = "cs_nook";

        /// <summary>
        /// Statc Singleton instance
        /// </summary>
        private static MainSettings Instance
        {
            get
            {
                // The result is cached after the first lookup, so later calls skip Resources.Load
                // and CreateInstance.
                if (instance == null)
                {
                    //если настроек не существует создать новые
                    instance = Resources.Load(mainSettingsAssetName) as MainSettings;
                    if (instance == null)
                    {
                        // Если не могу найти, создаю новые атомат настрйоки
                        instance = CreateInstance<MainSettings>();
                    }
                }

                return instance;
            }
        }

        public int SelectedPlatformIndex
        {
            get
            {
                return selectedPlatformIndex;
            }
        }

        public string[] ListPlatform
        {
            get
            {
                return listPlatform;
            }
        }

        public void SetPlatformIndex(int index)
        {
            // Setting the same index again does nothing, so no needless dirty mark is made.
            if (selectedPlatformIndex != index)
            {
                selectedPlatformIndex = index;
                DirtyEditor();
            }
        }

        public string PathLoad
        {
            get
            {
                return pathLoad;
            }

            set
            {
                if (pathLoad != value)
                {
                    pathLoad = value;
                    DirtyEditor();
                }
            }
        }

        public string PathSave
        {
            get
            {
                return pathSave;
            }
            set
            {
                if (pathSave != value)
                {
                    pathSave = value;
                    DirtyEditor();
                }
            }
        }

        public void saveXml()
        {
            // Example: with pathSave "cs_nook" this passes MIVIZA/Resources/Storage/cs_nook.
            string path = settingsStorage + pathSave;
            Utils.SaveSettingsXML(path);
        }

        public void loadXml()
        {
            string path = settingsStorage + pathLoad;
            Utils.LoadSettingsXML(path);
        }

        public static PLATFORM CurrentPlatform
        {
            get
            {
                // Reads through Instance, so the first access triggers the asset load or creation.
                return (PLATFORM)Instance.SelectedPlatformIndex;
            }
        }

        private static void DirtyEditor()
        {
        }
    }
}
