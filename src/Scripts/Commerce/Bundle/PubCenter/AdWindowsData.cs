/*
 * Plain settings holder for a PubCenter ad window: app and unit identifiers, window size, an
 * auto-refresh flag and integer alignment codes.
 */
using UnityEngine;

namespace MIVIZA.Commerce {
    public class AdWindowsData {
        public string AppId { get; set; }
        public string UnitId { get; set; }
        public float WinWidth { set; get; }
        public float WinHeight { set; get; }
        public bool AutoRefreshAd { set; get; }
        public int HorizontalAlignment { set; get; }
        public int VerticalAlignment { set; get; }
    }
}
