/*
 * Stores one profile's data in Unity PlayerPrefs, prefixing every key with the profile id and an
 * underscore so several profiles share one store. Simple values go straight to PlayerPrefs. Typed
 * objects are XML-serialized by DataSerialiazer into a string under the same kind of prefixed key.
 * loadProfile reads the stored name, while createProfile writes it.
 */
using Veltafen.SaveSystem;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Xml.XPath;

namespace Veltafen.SaveSystem.PPrefs
{
    class PlayerPrefsProfile : Profile
    {

        private PlayerPrefsProfile(int id) {
            this.id = id;
            // Falls back to the default profile key when no name is stored for this id.
            name = GetValue("SET_PLAYER_NAME", ConstHelper.defaultProfileKey);
        }

        private PlayerPrefsProfile(int id, string player_name) {
            this.id = id;
            name = player_name;
            SetValue("SET_PLAYER_NAME", player_name);        
        }

        public static PlayerPrefsProfile createProfile(int id, string player_name) {
            return new PlayerPrefsProfile(id, player_name);
        }


        public static PlayerPrefsProfile loadProfile(int id) {
            PlayerPrefsProfile profile = new PlayerPrefsProfile(id);

            return profile;
        }

        public override void rename(string newName)
        {
            SetValue("SET_PLAYER_NAME", newName);
            name = newName;
        }

        public override void delete()
        {
            //не нужно
        }

        public override void SaveData<T>(ISaveable<T> saveable)
        {
            DataSerialiazer.SaveData(saveable, id);
        }


        public override T LoadData<T>(ISaveable<T> saveable)
        {
            return DataSerialiazer.LoadData(saveable, id);
        }

        public override T LoadData<T>(string key)
        {
            return DataSerialiazer.LoadData<T>(key, id);
        }

        public override string GetValue(string key, string defValue)
        {
            // Key example: id 2 and key "SET_PLAYER_NAME" become "2_SET_PLAYER_NAME".
            return PlayerPrefs.GetString(id + "_" + key, defValue);
        }

        public override int GetValue(string key, int defValue)
        {
            return PlayerPrefs.GetInt(id + "_" + key, defValue); ;
        }

        public override float GetValue(string key, float defValue)
        {
            return PlayerPrefs.GetFloat(id + "_" + key, defValue);
        }

        public override void SetValue(string key, float data)
        {
            PlayerPrefs.SetFloat(id + "_" + key, data);
        }

        public override void SetValue(string key, int data)
        {
            PlayerPrefs.SetInt(id + "_" + key, data);
        }

        public override void SetValue(string key, string data)
        {
            PlayerPrefs.SetString(id + "_" + key, data);
        }

        public override bool HasValue(string key)
        {
            return PlayerPrefs.HasKey(id + "_" + key);
        }

        public override void DeleteValue(string key)
        {
            PlayerPrefs.DeleteKey(id + "_" + key);
        }

        public override void SaveAll()
        {
            // PlayerPrefs.Save flushes the keys of every profile at once, not only this one's.
            PlayerPrefs.Save();
        }
    }

    public class DataSerialiazer{

        public DataSerialiazer() {}

        /// <summary>
        /// prefics is the number placed before the key; settings pass -1, which keeps their key
        /// apart from profile keys with ids 0 and up.
        /// </summary>
        public static void SaveData<T>(ISaveable<T> saveable, int prefics) {

            string key = prefics + "_" + saveable.GetSaveKey();
            StringBuilder builder = new StringBuilder();
            TextWriter writer = new StringWriter(builder);
            // XmlSerializer works on T, the type GetSaveable returns, so T needs a public
            // parameterless constructor and XML-serializable members.
            XmlSerializer serial = new XmlSerializer(typeof(T));
            serial.Serialize(writer, saveable.GetSaveable());
            writer.Dispose();
            string result = builder.ToString();
            PlayerPrefs.SetString(key, result);
           
        }
        
        public static T LoadData<T>(ISaveable<T> saveable, int prefics)
        {
            string key = prefics +"_"+ saveable.GetSaveKey();
            // A missing key or an empty string yields default(T), null for reference types, rather
            // than an exception.
            if (!PlayerPrefs.HasKey(key)) return default(T);
            string result = PlayerPrefs.GetString(key);

            if (!string.IsNullOrEmpty(result))
            {
                TextReader reader = new StringReader(result);
                XmlSerializer serial = new XmlSerializer(typeof(T));
                T val = (T)serial.Deserialize(reader);
                return val;
            }

            return default(T); 
        }

        public static T LoadData<T>(string key, int prefics)
        {
            key = prefics + "_" + key;
            // Reached from RecordsLocalServer with "PLAYER_RECORDS_KEY"; a missing or empty value
            // returns default(T) without deserializing.
            if (PlayerPrefs.HasKey(key) && !string.IsNullOrEmpty(PlayerPrefs.GetString(key)))
            {
                TextReader reader = new StringReader(PlayerPrefs.GetString(key));
                XmlSerializer serial = new XmlSerializer(typeof(T));
                T val = (T)serial.Deserialize(reader);
                return val;
            }

            return default(T);
        }
    }
}
