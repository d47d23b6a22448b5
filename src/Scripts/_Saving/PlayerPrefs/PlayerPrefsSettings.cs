/*
 * Keeps the profile id list and current profile id in PlayerPrefs as XML under the -1 prefix. On
 * the first run, detected by the missing FIRST_START key, it records profile 0 with the default
 * name and saves. Later runs load the saved data instead.
 */
using UnityEngine;

using System.Xml.Serialization;



namespace Veltafen.SaveSystem.PPrefs {
    public class PlayerPrefsSettings : Settings
    {

        public PlayerPrefsSettings(): base() {
            loadSettings();
        }

        private bool CheckData
        {
            get
            {
                return PlayerPrefs.HasKey("FIRST_START");
            }
        }

        private void loadSettings() {
            if (!CheckData)
            {
                PlayerPrefs.SetInt("FIRST_START", 0);
                firstStart = true;
                dataManager.data.profiles.Add(0);
                PlayerPrefsProfile.createProfile(0, ConstHelper.defaultProfileKey);
                SaveSettings();
            }
            else
            {
                dataManager.data = DataSerialiazer.LoadData(dataManager, -1);
            }

        }

        public override void setCurrent(int ID) {
            base.setCurrent(ID);
            // Unlike the base, changing the current profile is persisted at once.
            SaveSettings();
        }

        protected override void SaveSettings() {
            DataSerialiazer.SaveData(dataManager, -1);
        }
    }
}
