/*
 * Defines the shared save contracts: key-value storage, profiles that add typed object saving, and
 * settings that track profile ids. Settings keeps its state in a SettingsDataManager, whose
 * SaveData copy is what the back ends serialize. The base addProfile and deleteProfile change that
 * list and then call the subclass's SaveSettings to persist it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Veltafen.SaveSystem
{
    public abstract class SaveStorage
    {
        public abstract string GetValue(string key, string defValue);
        public abstract int GetValue(string key, int defValue);
        public abstract float GetValue(string key, float defValue);

        public abstract void SetValue(string key, float data);

        public abstract void SetValue(string key, int data);

        public abstract void SetValue(string key, string data);

        public abstract bool HasValue(string key);

        public abstract void DeleteValue(string key);

        public abstract void SaveAll();
    }


    public abstract class Profile : SaveStorage
    {

        protected int id;

        protected string name;

        public int ID
        {
            get
            {
                return id;
            }
        }


        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Profiles start as id 0 until a subclass sets its own.
        /// </summary>
        public Profile() {
            this.id = 0;
        }


        public abstract void rename(string newName);

        public abstract void delete();


        public abstract void SaveData<T>(ISaveable<T> saveable);

        public abstract T LoadData<T>(ISaveable<T> saveable);

        public abstract T LoadData<T>(string key);

    }

    public class SettingsDataManager : ISaveableObject , ISaveable<SettingsDataManager.SaveData>
    { 

        public class SaveData
        {
            public int currentID;
            public int maxID;
            public List<int> profiles;

        }


        public SaveData data;

        public SettingsDataManager() {
            data = new SaveData();
            data.profiles = new List<int>();
        }

        #region ISaveable implemintation
        /// <summary>
        /// Returns a new SaveData with a copied profile list, so changes to data after this call do
        /// not alter the object being serialized.
        /// </summary>
        public SaveData GetSaveable()
        {
            List<int> ps = new List<int>();

            foreach (int item in data.profiles)
            {
                ps.Add(item);
            }


            return new SaveData()
            {
                currentID = data.currentID,
                maxID = data.maxID,
                profiles = ps
            };
        }

        public void Save()
        {

        }

        public void Load()
        {

        }

        public string GetSaveKey()
        {
            return "SAVE_SETTINGS_KEY";
        }
        #endregion
    }


    public abstract class Settings {
        protected SettingsDataManager dataManager;

        protected bool firstStart;

        public int CurrentProfileID
        {
            get {
                return dataManager.data.currentID;
            }
        }

        public List<int> ProfilesID
        {
            get
            {
              return dataManager.data.profiles;
            }
        }

        public bool FirstStart {
            get {
                return firstStart;
            }
        }

        public Settings() {
            this.dataManager = new SettingsDataManager();
        }

        protected abstract void SaveSettings();

        public virtual int addProfile() {
            // Ids grow from maxID, so the first call gives 1 when maxID is 0, and deleted ids are
            // not reused.
            int newId = dataManager.data.maxID + 1;
            dataManager.data.maxID = newId;
            dataManager.data.profiles.Add(newId);
            SaveSettings();
            return newId;
        }

        public virtual void deleteProfile(int ID) {
            // List.Remove drops only the first matching id and ignores unknown ids.
            dataManager.data.profiles.Remove(ID);
            SaveSettings();
        }

        public virtual void setCurrent(int ID) {
            // Changes memory only; both subclasses override this to persist the change.
            dataManager.data.currentID = ID; 
        }
    }

}
