/*
 * Implements file-based settings and profiles. IOSettings keeps one settings XML whose profiles
 * node lists profile ids as user children and holds the current and highest id as attributes, and
 * each change is saved to disk at once. IOProfile keeps each profile in its own folder, with small
 * values as attributes on the userSettings node of a per-profile XML file. Each saved object is
 * stored as XML text, wrapped in FileData and written to a key.bin file with BinaryFormatter.
 * Loaded or saved files are cached by key, and DataSerializer does the binary file reads and
 * writes.
 */
using Veltafen.SaveSystem;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Veltafen.SaveSystem.IO
{
    internal class IOSettings : Settings
    {
        /// <summary>
        /// Element names that createSettings writes and getNode later looks up; both sides must use
        /// the same values.
        /// </summary>
        private const string settingsNodeKey = "settings";

        private const string profilesNodeKey = "profiles";

        XmlDocument settingsDoc;

        string settingsPath;

        XmlNode profilesNode;
        
        XmlNode settingsNode;

        /// <summary>
        /// Order matters: the document is loaded or created before parseSettings finds its nodes,
        /// and the profile ids and current id are then read from the XML, replacing the base
        /// defaults.
        /// </summary>
        public IOSettings() : base() {
            settingsPath = FileWindowsHelper.getSettingsPath();
            loadSettings();
            parseSettings();

            dataManager.data.profiles = XmlWindowsHelper.getProfileList(profilesNode);
            // The current attribute must exist and hold an integer; a newly created settings file
            // has "0".
            dataManager.data.currentID = int.Parse(profilesNode.Attributes[ConstHelper.currentProfileKey].Value);
        }



        private void loadSettings() {
            // With no settings.xml, the whole save folder is deleted and recreated, then a fresh
            // settings file and profile 0's folder and XML are written.
            if (!FileWindowsHelper.checkData())
            {

                firstStart = true;
                FileWindowsHelper.clearDirectory();
                settingsDoc = XmlWindowsHelper.createSettings(settingsNodeKey, profilesNodeKey);
                settingsDoc.Save(settingsPath);
                // Builds profile 0, matching the single user element with id 0 that createSettings
                // writes.
                IOProfile.createProfile();
            }
            else
            { 
                settingsDoc = XmlWindowsHelper.LoadSettings(settingsPath); 
            }
        }

        private void parseSettings() {
            settingsNode = XmlWindowsHelper.getNode(settingsDoc, settingsNodeKey);
            profilesNode = XmlWindowsHelper.getNode(settingsDoc, profilesNodeKey);
        }


        public override void setCurrent(int ID)
        {
            dataManager.data.currentID = ID;
            Debug.Log(ID);
            // The id goes into the current attribute and the file is saved immediately.
            XmlWindowsHelper.setCurrent(profilesNode, ID);
            settingsDoc.Save(settingsPath);
        }

        public override int addProfile()
        {
            // The new id comes from the MaxID attribute, not the base maxID field, which stays
            // unchanged; e.g. MaxID 3 gives id 4 and MaxID becomes 4.
            int newId = XmlWindowsHelper.addProfile(profilesNode);
            settingsDoc.Save(settingsPath);
            dataManager.data.profiles.Add(newId);

            return newId;
        }

        public override void deleteProfile(int ID)
        {
            // An id that is not listed leaves the XML unchanged; the profile's folder is not
            // removed here.
            XmlWindowsHelper.deleteProfile(profilesNode, ID);
            dataManager.data.profiles.Remove(ID);
            settingsDoc.Save(settingsPath);
        }

        protected override void SaveSettings()
        {
            settingsDoc.Save(settingsPath);
        }
    }


    public class IOProfile : Profile
    {
        #region Variables
        DataSerializer serializer;

        /// <summary>
        /// Profile folder set by Init; data files live inside it as key.bin.
        /// </summary>
        string mainPath;

        /// <summary>
        /// Path of the per-profile XML file holding the userSettings attributes.
        /// </summary>
        string settingsPath;

        XmlDocument document;

        XmlNode mainNode;


        /// <summary>
        /// Cache of FileData by save key, filled on first load or save; SaveData updates the cached
        /// object in place, so later loads see the new text without reading the file.
        /// </summary>
        Dictionary<string, FileData> currentDataList;

        #endregion
        #region Constructors
        /// <summary>
        /// Builds a fresh in-memory document and writes the name attribute, which also saves it to
        /// settingsPath; the serializer and cache are set only by Init.
        /// </summary>
        private IOProfile(int id, string name, string settingsPath) : base() {
            this.id = id;
            this.name = name;
            this.settingsPath = settingsPath;
            document = XmlWindowsHelper.createProfileXml();
            mainNode = XmlWindowsHelper.getNode(document, ConstHelper.userNodeKey);
            SetValue(ConstHelper.profileNameKey, name);
        }

        /// <summary>
        /// Sets only the id; Init must run before any other member is used.
        /// </summary>
        private IOProfile(int id) : base() {
            this.id = id;
        }

        #endregion
        #region Create & Load Methods
        /// <summary>
        /// Writes profile 0's folder and XML without calling Init; the object is discarded, and
        /// SaveManager later loads profile 0 through loadProfile.
        /// </summary>
        public static void createProfile() {
            FileWindowsHelper.createProfilePath(0);
            string path = FileWindowsHelper.getProfileSettingsPath(0);
            IOProfile profile = new IOProfile(0, ConstHelper.profileNameKey, path);
            profile.settingsPath = FileWindowsHelper.getProfileSettingsPath(0);
            profile.document.Save(profile.settingsPath);
        }



        public static Profile createProfile(int id, string name)
        {
            FileWindowsHelper.createProfilePath(id);
            string path = FileWindowsHelper.getProfileSettingsPath(id);
            IOProfile profile = new IOProfile(id, name, path);
            profile.settingsPath = FileWindowsHelper.getProfileSettingsPath(id);
            profile.document.Save(profile.settingsPath);
            // Init reloads the just-saved file from disk and sets up the serializer and cache.
            profile.Init();

            return profile;
        }

        public static Profile loadProfile(int id)
        {
            IOProfile profile = new IOProfile(id);

            profile.Init();

            return profile;
        }

        /// <summary>
        /// Reads the profile XML back from disk, so the file must already exist; when the name
        /// attribute is missing, GetValue writes the default key into the file.
        /// </summary>
        private void Init() {
            serializer = new DataSerializer();
            currentDataList = new Dictionary<string, FileData>();

            mainPath = FileWindowsHelper.getProfileDirPath(id);
            settingsPath = FileWindowsHelper.getProfileSettingsPath(id);


            document = XmlWindowsHelper.LoadSettings(settingsPath);
            mainNode = XmlWindowsHelper.getNode(document, ConstHelper.userNodeKey);

            name = GetValue(ConstHelper.profileNameKey, ConstHelper.defaultProfileKey);
        }
        #endregion
        #region Life Cycle
        public override void rename(string newName) {
            SetValue(ConstHelper.profileNameKey, newName);
            name = newName;
        }

        public override void delete()
        {
            
        }
        #endregion
        #region Save Data Layer 
        /*SAVE DATA*/
        public override T LoadData<T>(ISaveable<T> saveable) {
            // Only the save key is used from the ISaveable.
            return LoadData<T>(saveable.GetSaveKey());        
        }

        public override T LoadData<T>(string key)
        {
            // The check is made on disk, not the cache, so a cached key whose .bin file is gone
            // returns default(T).
            if (!HasData(key)) return default(T);
            string result;
            FileData finalData = null;
            // The first load of a key reads its .bin file and caches it; later loads reuse the
            // cached FileData.
            if (!currentDataList.ContainsKey(key))
            {
               finalData = serializer.DeserializeObject(FileWindowsHelper.getFilePath(mainPath, key));
               currentDataList.Add(key, finalData);
            }
            else
            {
               finalData = currentDataList[key];
            }

            result = finalData.data;

            // Empty text yields default(T) instead of an XML parse.
            if (!string.IsNullOrEmpty(result))
            {
                TextReader reader = new StringReader(result);
                XmlSerializer serial = new XmlSerializer(typeof(T));
                T val = (T)serial.Deserialize(reader);
                return val;
            }

            return default(T);
        }


        public override void SaveData<T>(ISaveable<T> saveable)
        {
            // Serializes to XML text, adds or updates the cached FileData, then rewrites the whole
            // .bin file for this key.
            StringBuilder builder = new StringBuilder();
            TextWriter writer = new StringWriter(builder);
            XmlSerializer serial = new XmlSerializer(typeof(T));
            serial.Serialize(writer, saveable.GetSaveable());
            writer.Dispose();
            string key = saveable.GetSaveKey();
            string result = builder.ToString();

            FileData finalData = null;

            if (!currentDataList.ContainsKey(key))
            {
                FileData newFileData = new FileData(result);
                currentDataList.Add(key, newFileData);
                finalData = newFileData;
            }
            else
            {
                finalData = currentDataList[key];
                finalData.data = result;
            }

            serializer.SerializeObject(FileWindowsHelper.getFilePath(mainPath, key), finalData);
        }

        public bool HasData(string key) {
            return FileWindowsHelper.hasFile(mainPath, key);
        }
        #endregion
        #region Genetric Data Layer

        public override string GetValue(string key, string defValue)
        {
            // A missing key is first written with defValue, which saves the XML file, so reads can
            // change the file.
            if (!HasValue(key)) { SetValue(key, defValue); }
            return mainNode.Attributes[key].Value;
        }

        public override int GetValue(string key, int defValue)
        {
            // Values are stored as text; int.Parse throws if the stored attribute is not an
            // integer, e.g. "1.5".
            return     int.Parse(GetValue(key, defValue.ToString()));
        }

        public override float GetValue(string key, float defValue)
        {
            // Invariant culture on both write and read keeps 1.5 as "1.5" whatever the system
            // locale.
            return float.Parse(GetValue(key, defValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        }

        public override void SetValue(string key, float value)
        {
            SetValue(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public override void SetValue(string key, int value)
        {
            SetValue(key, value.ToString());
        }

        public override void SetValue(string key, string value)
        {
            ((XmlElement)mainNode).SetAttribute(key, value);
            // Every write saves the whole profile XML, which is why SaveAll is empty.
            document.Save(settingsPath); 
        }

        public override bool HasValue(string key)
        {
            if (mainNode.Attributes[key] != null) { return true; }
            return false;
        }

        /// <summary>
        /// The removal stays in memory until a later SetValue saves the document.
        /// </summary>
        public override void DeleteValue(string key)
        {
            ((XmlElement)mainNode).RemoveAttribute(key);
        }

        public override void SaveAll()
        {
            //не нужно
        }
        #endregion
    }

    public class DataSerializer
    {
        public DataSerializer() {
        }

        public void SerializeObject(string fileName, FileData objToSerialize)
        {
            // FileMode.Create makes a new file or truncates an existing one before writing.
            FileStream fileStream = File.Open(fileName, FileMode.Create);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            binFormat.Serialize(fileStream, objToSerialize);
            fileStream.Close();
        }
        public FileData DeserializeObject(string fileName)
        {
            FileData fileData = null;
            // FileMode.Open throws if the file is missing; LoadData checks HasData first.
            FileStream fileStream = File.Open(fileName, FileMode.Open);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The binder accepts only FileData by its full type name and throws
            // SerializationException for any other type in the stream.
            binFormat.Binder = new FileDataBinder();
            fileData = (FileData)binFormat.Deserialize(fileStream);
            fileStream.Close();

            return fileData;
        }

        System.IO.Stream ToStream(string str)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        private sealed class FileDataBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(FileData).FullName)
                {
                    return typeof(FileData);
                }
                throw new System.Runtime.Serialization.SerializationException("Unexpected type " + typeName);
            }
        }
    }
}
