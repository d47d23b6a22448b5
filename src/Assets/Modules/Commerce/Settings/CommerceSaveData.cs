/*
 * Plain data object that CommerceSettings.getSaveXml fills and CommerceSettings.LoadXml reads
 * back. Index i of listSelectedSystemsID pairs with index i of each of the four per-function bool
 * lists, so those lists are kept the same length.
 */
using System.Collections.Generic;

namespace MIVIZA.Commerce.Settings
{
    public class CommerceSaveData
    {
        public int nativex_id = 0;

        public byte pubCenter_verticalAlignment = 0;
        public bool isUpdateServerSettings = false;
        public List<int> listSelectedSystemsID = new List<int>();
        public List<bool> listCheckedSystems = new List<bool>();

        public List<bool> listIntersturialSelectedSystems = new List<bool>();
        public List<bool> listStaticSelectedSystems = new List<bool>();
        public List<bool> listOfferSelectedSystems = new List<bool>();
        public List<bool> listMultiOfferSelectedSystems = new List<bool>();
        public string chartboost_id = string.Empty;
        public string chartboost_app = string.Empty;
        public string applovin_id = string.Empty;
        public string sypersonic_id = string.Empty;
        public string adamazon_id = string.Empty;
        public string pubcenter_id = string.Empty;
        /// <summary>
        /// PubCenter defaults describe one 480 by 80 banner with auto refresh on and horizontal
        /// alignment 1.
        /// </summary>
        public string pubcenter_unitId = "Image480_80";
        public float pubcenter_winWidth = 480;
        public float pubcenter_winHeight = 80;
        public bool pubcenter_autoRefreshAd = true;
        public byte pubcenter_horizontalAlignment = 1;
        public bool isSyncInterstutialManager = true;
        public List<int> listSyncComponents = new List<int>();
    }
}
