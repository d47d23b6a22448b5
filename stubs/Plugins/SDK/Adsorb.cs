// Stand-in for the Adsorb connector SDK: its two components only (src adds them and calls nothing more); no ad ever arrives.
using UnityEngine;

public class AdsorbAds : MonoBehaviour { }

public class AdsorbEvents : MonoBehaviour { }
