/*
 * Base ScriptableObject for a module's editor settings. It holds debug, module and update flags, a
 * main XML path, and two parallel lists of selected system IDs and checked flags. AddSystem grows
 * both lists together, calling the virtual AddDataSystem so subclasses can append their own
 * per-system entries. The members that change the lists then call Save, which in this base class
 * only logs an error asking for an override.
 */
using UnityEngine;
using System.Collections.Generic;
using MIVIZA.Settings;

namespace MIVIZA.Common
{
	public class AbstactModuleEditorSettings : ScriptableObject
	{
        protected const string settingsPath = "MIVIZA/Resources";
        protected const string settingsAssetExtension = ".asset";

        [SerializeField]
        protected bool isDebug = false;
        [SerializeField]
        protected bool isModule = false;
        [SerializeField]
        protected bool isUpdateModule = false;

        [SerializeField]
        protected string pathMainXML;

        [SerializeField]
        string[] listSystems = new string[] { "System1" };

        [SerializeField]
        protected List<int> listSelectedSystemsID = new List<int>();
        [SerializeField]
        protected List<bool> listCheckedSystems = new List<bool>();

        /// <summary>
        /// Resolves the name of the platform set in MainSettings.CurrentPlatform through
        /// MainAdvert.
        /// </summary>
        protected static string platformName
        {
            get
            {
                return MainAdvert.getNamePlatform(MainSettings.CurrentPlatform);
            }
        }

        public bool IsDebug
        {
            get { return isDebug; }
            set { isDebug = value; }
        }

        public bool IsModule
        {
            get { return isModule; }
            set { isModule = value; }
        }

        public bool IsUpdateModule
        {
            get { return isUpdateModule; }
            set { isUpdateModule = value; }
        }

        public string PathMainXML
        {
            get { return pathMainXML; }
            set { pathMainXML = value; }
        }

        public virtual string[] ListSystems
        {
            get { return listSystems; }
        }

        public List<bool> ListCheckedSystems
        {
            get { return listCheckedSystems; }
            set
            {
                listCheckedSystems = value;
                Save();
            }
        }

        public List<int> ListSelectedSystemsID
        {
            get { return listSelectedSystemsID; }
            set
            {
                listSelectedSystemsID = value;
                Save();
            }
        }

        /// <summary>
        /// A new system starts at ID 0 and checked. AddDataSystem runs before Save, so the saved
        /// state already holds the matching entries.
        /// </summary>
        public void AddSystem()
        {
            listSelectedSystemsID.Add( 0 );
            AddDataSystem();
            Save();
        }

        public virtual void AddDataSystem()
        {
            listCheckedSystems.Add( true );
        }

        public int GetSelectedSystemIndex(int i)
        {
            return listSelectedSystemsID[i];
        }

        /// <summary>
        /// Saves only on a real change; i must be a valid index in listSelectedSystemsID.
        /// </summary>
        public void SetSelectedSystemIndex(int i, int index)
        {
            if (listSelectedSystemsID[i] != index)
            {
                listSelectedSystemsID[i] = index;
                 Save();
            }
        }

        public void SetCheckSelectedSettings(int i, bool value)
        {
            listCheckedSystems[i] = value;
        }

        public bool GetCheckSelectedSettings(int i)
        {
            return listCheckedSystems[i];
        }

        protected virtual void Save()
        {
            Debug.LogError("OVERRIDE SetDirtyEditor");
        }
	}
}
