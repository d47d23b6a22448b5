/*
 * Static front for saving. Init picks the file or PlayerPrefs back end by GameSettings.SaveSystem,
 * loads every profile listed in the settings, feeds each into the records server and selects the
 * current one. Value and object reads and writes then go to the current profile, while profile
 * management updates both the settings and the profile dictionary. Init must run before any other
 * member, since the static fields start unset. The file helpers work on
 * Application.persistentDataPath, apart from the profiles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Veltafen.SaveSystem;
using Veltafen.SaveSystem.IO;
using Veltafen.SaveSystem.PPrefs;

namespace Veltafen {
	public class SaveManager {

        // some data
        private static SaveSystem.Settings settings = null;

        /// <summary>
        /// Always taken from profileList, by Init and loadProfile.
        /// </summary>
        private static Profile currentProfile;

        private static RecordsLocalServer recordsServer;


        private static Dictionary<int, Profile> profileList;



        public static RecordsLocalServer RecordsServer 
        {
            get 
            {
                return recordsServer;
            }
        }

        public static Profile CurrentProfile
        {
            get
            {
                return currentProfile;
            }
        }

        public static Dictionary<int,Profile> ProfileList 
        {
            get 
            {
                return profileList;
            }
        }



        #region  INITIALIZATION

        public static void Init() {
            profileList = new Dictionary<int, Profile>();
            settings = createCrSettings();
            recordsServer = new RecordsLocalServer();

            // Settings must exist first, since it creates profile 0 on a first start and supplies
            // the ids loaded here.
            foreach (int id in settings.ProfilesID) {
                Profile profile = loadCrProfile(id);
                profileList.Add(id, profile);
                recordsServer.addProfileData(profile);
            }

            // Throws KeyNotFoundException if the stored current id is not among the loaded
            // profiles.
            currentProfile = profileList [settings.CurrentProfileID];
        }
        #endregion
        #region PROFILE MANAGEMENT

        public static bool FirstStart
        {
            get {
                return settings.FirstStart;
            }
        }

        public static int newProfile(string player_name) {

            // Settings picks and records the id before the profile is created; the new profile is
            // not fed to the records server.
            int newId = settings.addProfile();
            Profile newProfile = createCrProfile(newId, player_name);
            profileList.Add(newProfile.ID, newProfile);
            return newProfile.ID;
        }

        public static void loadProfile(int profileID) {
            // The id must be in profileList, or the lookup throws after settings has already
            // stored it.
            settings.setCurrent(profileID);
            currentProfile = profileList [settings.CurrentProfileID];
        }

        public static void deleteProfile(int profileID) {
            // A call for the current profile does nothing; other ids must be in profileList.
            if (currentProfile.ID != profileID) {
                profileList[profileID].delete();
                settings.deleteProfile(profileID);
                profileList.Remove(profileID);
            }
        }

        public static void renameProfile(int id, string newName) {
            profileList[id].rename(newName);
        }
        #endregion
        #region GENERIC USER DATA
        // Generic DATA storage
        
        public static void DeleteKey(string key, bool isProfile = true)
        {
            // isProfile is not used; every call here goes to the current profile.
            currentProfile.DeleteValue(key);
        }

        public static void SetString(string key, string value, bool isProfile = true)
        {
            currentProfile.SetValue(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            currentProfile.SetValue(key, value);
        }

        public static void SetInt(string key, int value)
        {
            currentProfile.SetValue(key, value);
        }

        public static float GetFloat(string key, float defValue = 0)
        {
            return currentProfile.GetValue(key, defValue);
        }

        public static string GetString(string key, string defValue = "")
        {
            return currentProfile.GetValue(key, defValue);
        }
        public static int GetInt(string key, int defValue = 0)
        {
            return currentProfile.GetValue(key, defValue);
        }

        public static bool HasKey(string key) {
            return currentProfile.HasValue(key);
        }

        #endregion
        #region SYSTEM SAVE
        // FOR PREFS 
        public static void SaveAll()
        {
            // IOProfile.SaveAll does nothing, since its SetValue already saves.
            currentProfile.SaveAll();
        }

        public static void Save<T>(ISaveable<T> saveable)
        {
            currentProfile.SaveData(saveable);
        }

        public static T Load<T>(ISaveable<T> saveable)
        {
            return currentProfile.LoadData(saveable);
        }

        public static T Load<T>(string key) {
            return currentProfile.LoadData<T>(key);
        }
        #endregion
        #region FILE
        //FOR FILES
        public static string GetFullFileName(string fileName)
        {
            // These paths join persistentDataPath and the name with a forward slash.
            return Application.persistentDataPath + "/" + fileName;
        }

        public static bool ExistFile(string fileName)
        {
            return File.Exists(Application.persistentDataPath + "/" + fileName) ? true : false;
        }
                
        public static byte[] ReadFile(string fileName)
        {
            return File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
        }
        
        public static void WriteFileMemory(byte[] file, string fileName)
        {
            string path = Application.persistentDataPath + "/";
            // The folder is created when missing; an existing file is overwritten.
            if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
            File.WriteAllBytes(path + fileName, file);
        }
        #endregion
        #region SAVE SYSTEM CHECH
        private static Profile createCrProfile(int id, string player_name) {
            // Any SaveSystem value other than TypeSave.File selects PlayerPrefs; the three
            // factories use the same test, so settings and profiles share one back end.
            if (GameSettings.SaveSystem == TypeSave.File) {
                return IOProfile.createProfile(id, player_name);
            }else
            {
                return PlayerPrefsProfile.createProfile(id, player_name);
            }
        }

        private static Profile loadCrProfile(int id) {
            if (GameSettings.SaveSystem == TypeSave.File)
            {
                return IOProfile.loadProfile(id);
            }
            else
            {
                return PlayerPrefsProfile.loadProfile(id);
            }
        }


        private static SaveSystem.Settings createCrSettings()
        {
            if (GameSettings.SaveSystem == TypeSave.File)
            {
                return new IOSettings();
            }

            return new PlayerPrefsSettings();
        }
        #endregion
    }
}
