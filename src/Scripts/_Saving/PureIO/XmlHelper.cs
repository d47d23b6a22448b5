/*
 * Holds the fixed names and paths of the file save layout, plus helpers that build and edit it.
 * Everything lives under one folder in the user's roaming AppData, with settings.xml at the top
 * and a profile_<id> folder per profile. Each profile folder holds MainSettings.xml and key.bin
 * data files. XmlWindowsHelper builds the settings and profile documents, each under a root
 * element, and reads or edits the profiles node through its user children and its MaxID and
 * current attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;

namespace Veltafen.SaveSystem
{
    public class ConstHelper    
    {
        /// <summary>
        /// Built once from the USERPROFILE variable with backslash separators; the trailing
        /// backslash lets names be appended directly.
        /// </summary>
        public static string winLocation = Environment.GetEnvironmentVariable("USERPROFILE") + "\\AppData\\Roaming\\SampleStudio\\DarkAsylumMysteryAdventure\\";
        
        public const string rootKey = "root";

        public const string fileProfileKey = "MainSettings";

        public const string fileSettingsKey = "settings.xml";

        public const string userNodeKey = "userSettings";


        public const string currentProfileKey = "current";

        public const string defaultProfileKey = "default";

        public const string maxIDKey = "MaxID";

        public const string profileNodeKey = "user";

        public const string profileIdKey = "id";

        public const string profileNameKey = "name";
    }

    public class FileWindowsHelper
    {
        /// <summary>
        /// Deletes the whole save folder, with every profile in it, then recreates it empty.
        /// </summary>
        public static void clearDirectory() {
            if (Directory.Exists(ConstHelper.winLocation))
            {
                Directory.Delete(ConstHelper.winLocation, true);
            }

            Directory.CreateDirectory(ConstHelper.winLocation);
        }

        public static void deleteDirectory(int id) {
            string profileDirPath = ConstHelper.winLocation + "profile_" + id + "\\";
            Directory.Delete(profileDirPath, true);
        }

        public static string getProfileDirPath(int id) {
            // Unlike createProfilePath, this path has no trailing backslash; hasFile and
            // getFilePath add one before the file name. The folder is created when missing.
            string profileDirPath = ConstHelper.winLocation + "profile_" + id; 
            if (!Directory.Exists(profileDirPath))
            {
                Directory.CreateDirectory(profileDirPath);
            }
            return profileDirPath;
        }

        public static string getSettingsPath() {
            string profilesPath = ConstHelper.winLocation + ConstHelper.fileSettingsKey;
            return profilesPath;
        }

        public static bool hasFile(string profilePath, string file) {
            // Example: a profile folder ending in profile_2 and key "SAVE" give
            // profile_2\SAVE.bin.
            string path = profilePath +"\\" + file + ".bin";
            return File.Exists(path);
        }

        public static string getFilePath(string profilePath, string file) {
            string path = profilePath + "\\" + file + ".bin";
            return path;
        }

        public static bool checkData() {
            return File.Exists(ConstHelper.winLocation + ConstHelper.fileSettingsKey);
        }

        public static void createProfilePath(int id) {
            string localProfilePath = ConstHelper.winLocation + "profile_" + id + "\\";
            Directory.CreateDirectory(localProfilePath);
        }

        public static string getProfileSettingsPath(int id) {
            return ConstHelper.winLocation + "profile_" + id + "\\" + ConstHelper.fileProfileKey + ".xml";
        }

    }

    public static class XmlWindowsHelper {

        public static XmlDocument LoadSettings(string path) {
            XmlDocument settingsDoc = new XmlDocument();
            // A null resolver means external resources referenced by the XML are not fetched while
            // loading.
            settingsDoc.XmlResolver = null;
            settingsDoc.Load(path);
            return settingsDoc;
        }

        /// <summary>
        /// Looks only one level under a root element; anything else yields null after a log line.
        /// </summary>
        public static XmlNode getNode(XmlDocument doc , string name)
        {
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.Name == ConstHelper.rootKey) { 
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == name)
                        {
                            return childNode;
                        }
                    }
                }
            }

            Debug.Log("no key " + name);
            return null;
        }

        public static XmlDocument createSettings(string settingsNodeName, string profilesNodeName)
        {
            XmlDocument doc = new XmlDocument();

            XmlElement root = doc.CreateElement(ConstHelper.rootKey);

            XmlElement settings = doc.CreateElement(settingsNodeName);
            settings.SetAttribute("screen", "0");
            XmlElement profiles = doc.CreateElement(profilesNodeName);
            // A new file starts with current and MaxID both "0" and one user element with id 0, so
            // profile 0 exists and is selected.
            profiles.SetAttribute(ConstHelper.currentProfileKey, "0");
            profiles.SetAttribute(ConstHelper.maxIDKey, "0");

            XmlElement profileNode = doc.CreateElement(ConstHelper.profileNodeKey); profileNode.SetAttribute(ConstHelper.profileIdKey, "0");

            profiles.AppendChild(profileNode);
            root.AppendChild(profiles);
            root.AppendChild(settings);

            doc.AppendChild(root);

            return doc;
        }


        public static XmlDocument createProfileXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(ConstHelper.rootKey);
            XmlElement userNode = doc.CreateElement(ConstHelper.userNodeKey);
            root.AppendChild(userNode);
            doc.AppendChild(root);


            return doc;
        }

 

        public static int addProfile(XmlNode profiles) {
            // The next id is MaxID plus one and is stored back before the element is added; e.g.
            // MaxID "2" gives 3, and deletions never lower MaxID, so ids are not reused.
            int lastID = int.Parse(profiles.Attributes[ConstHelper.maxIDKey].Value) + 1;
            ((XmlElement)profiles).SetAttribute(ConstHelper.maxIDKey, lastID.ToString());

            XmlDocument doc = profiles.OwnerDocument;
            XmlElement profileNode = doc.CreateElement(ConstHelper.profileNodeKey);
            profileNode.SetAttribute(ConstHelper.profileIdKey, lastID.ToString());
            profiles.AppendChild(profileNode);

            return lastID;
        }

        public static void deleteProfile(XmlNode profiles, int id) {
            XmlNode toDelete = null;
            // Every child must have an integer id attribute; the last match wins, so with
            // duplicate ids only the last element is removed.
            foreach (XmlNode profile in profiles.ChildNodes) {
                if (int.Parse(profile.Attributes[ConstHelper.profileIdKey].Value) == id)
                {
                    toDelete = profile;
                }
            }

            if (toDelete != null) {
                profiles.RemoveChild(toDelete);
            }
        }

        public static void setCurrent(XmlNode profile, int ID)
        {
            ((XmlElement)profile).SetAttribute(ConstHelper.currentProfileKey, ID.ToString());
        }

        /// <summary>
        /// Only user elements count; other children are skipped.
        /// </summary>
        public static List<int> getProfileList(XmlNode profiles) {
            List<int> list = new List<int>();
            foreach (XmlNode n in profiles) {
                if (n.Name == ConstHelper.profileNodeKey) {
                    int id = int.Parse(n.Attributes[ConstHelper.profileIdKey].Value);
                    list.Add(id);
                }
            }

            return list;
        }
    }
}
