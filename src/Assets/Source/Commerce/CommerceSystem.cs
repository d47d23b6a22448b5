/*
 * Defines the shared base for commerce systems and the settings and storage objects the commerce
 * module hands to them. CommerceSystem keeps a result callback, load flags and typed references to
 * a CommerceStorage and a SettingsCommerceSystem, which the module assigns through the base-typed
 * Storage and SettingsSys properties. CommerceStorage holds a CommerceData settings object and the
 * statistic system passed to Create.
 */
using MIVIZA.Common;
using UnityEngine;

namespace MIVIZA.Commerce
{
    public abstract class CommerceSystem : AbstractSystem
    {
        protected UnityEngine.Events.UnityAction<bool> callbackAction;

        protected CommerceStorage storage;

        protected SettingsCommerceSystem settingsSys;

        protected bool isLoad = false;

        protected bool isAutoLoad = false;

        public abstract void setAutoLoad();

        public abstract void Final();

        public abstract bool isLoadCurrent();

        public override MIVIZA.Common.AbstractStorage Storage
        {
            set
            {
                // The as cast leaves storage null when the assigned object is not a
                // CommerceStorage, rather than throwing.
                storage = value as CommerceStorage;
            }
        }

        public override AbstractSettingsSystem SettingsSys
        {
            get
            {
                return settingsSys;
            }

            set
            {
                // Same as-cast rule: any value that is not a SettingsCommerceSystem is stored as
                // null.
                settingsSys = value as SettingsCommerceSystem;
            }
        }
    }

    public class CommerceData : MIVIZA.Common.ModuleSettings
    {
        private System.Collections.Generic.List<COMMERCE_SYSTEM> interSystems;

        public CommerceData(PLATFORM platform) : base(MIVIZA.Common.MODULES.COMMERCE, platform, "CommerceSystems")
        {
        }

        public System.Collections.Generic.List<COMMERCE_SYSTEM> InterCommerceSettings
        {
            get
            {
                return interSystems;
            }

            set
            {
                interSystems = value;
            }
        }
    }

    public class SettingsCommerceSystem : AbstractSettingsSystem
    {
        public System.Collections.Generic.List<COMMERCE_FUNC> FunctionsSystem { get; set; }
    }

    public class CommerceStorage : MIVIZA.Common.AbstractStorage
    {
        private CommerceData settings;

        public CommerceData CommerceSettings
        {
            get
            {
                return settings;
            }
        }

        public override MIVIZA.Common.ModuleSettings Settings
        {
            get
            {
                return settings;
            }

            set
            {
                // A ModuleSettings of any other type than CommerceData is stored as null, and
                // CommerceSettings then returns null too.
                settings = value as CommerceData;
            }
        }

        public override void Create(MIVIZA.Common.StatisticSystem statistic)
        {
            // Only the statistic reference is kept here; Init does no further setup.
            this.statistic = statistic;
        }

        public override void Init()
        {
        }
    }
}
