/*
 * Static build settings: private flags fixed in code, read-only properties that expose them, and
 * helpers that choose resource paths from those flags. No code here writes the flags, so each
 * getter returns the same value for the whole session. Language always reports English, whatever
 * the device setting is.
 */
using UnityEngine;
using System.Text;

public class CrSettingsOld
{
    public const string Company = "WelvevelGames";
    public const string AppName = "DarkAsylumMysteryAdventure";

#region flags

    private static bool googlePlayBuild = true;
	private static bool isHDBuild= false;
    private static bool isNetworkFeature = true;
    private static bool isDailyBonus = true;
	private static bool standaloneBuild = false;
    private static bool wp8Build = false;
	private static bool isUndergroundBuild = false;
	private static bool isLocalBank = false;
	private static bool isGovnoBank = false;
	private static bool isCheets = false;
    private static bool isDebugLoc = false;
#endregion


#region getter

    public static bool HDBuildEnabled {
		get { return isHDBuild; }
	}

    public static bool DebugLoc
    {
        get { return isDebugLoc; }
    }

    public static bool EnableNetworkFeature {
		get { return isNetworkFeature; }
	}

	public static bool EnableCheets {
		get { return isCheets; }
	}


    public static bool EnableDailyBonus {
		 get {return isDailyBonus; }
	}
	
	public static bool LocalBank {
		get { return isLocalBank; }
	}
	
	public static SystemLanguage Language {
		get  { return SystemLanguage.English; }
	}
	
	public static bool GovnoBank {
		get { return isLocalBank; }
	}
	
	public static bool IsUndergroundBuild {
		get { return isUndergroundBuild;}
	}
	
    public static bool EnableWp8Build {
        get { return wp8Build; }
    }

    public static bool EnableGPBuild
    {
        get { return googlePlayBuild; }
    }
	
	public static bool EnableStandaloneBuild {
		get { return standaloneBuild; }
	}
	
	public static string ScreenShotText {
		get {  return "Screenshots save in folder Pictures/Sherlock Holms Screenshots/"; }
	}
	
	#endregion
	
	/// <summary>
	/// Turns the data path into backslash form by swapping each '/' in place, so "C:/Game/Data"
	/// becomes "C:\Game\Data".
	/// </summary>
	public static string TakePath() {
		string dataPath = Application.dataPath;
		
		StringBuilder sb = new StringBuilder(dataPath);
		for (int i = 0; i < sb.Length; i++) {
			if(sb[i] == '/')
				sb[i] = '\\';		
		}
		return sb.ToString();
	}

    /// <summary>
    /// The network flag is checked first: with it off, the local list is used whatever the HD flag
    /// says. With it on, an HD build gets the network list and any other build gets the normal
    /// list.
    /// </summary>
    public static string getHudPanelPath()
    {
        if (!isNetworkFeature)
            return "Panels/HUDPanel/ListLocal";
        if(CrSettingsOld.HDBuildEnabled)
		    return "Panels/HUDPanel/ListNetwork";
		else 
		    return "Panels/HUDPanel/ListNormal";
	}
	
	/// <summary>
	/// Non-standalone builds use the avatar prefab, and standalone builds use the profile prefab.
	/// </summary>
	public static string getProfilePanelPath()
	{
		if (!EnableStandaloneBuild)
			return "Prefabs/HUD/Avatar";
		else
			return "Prefabs/HUD/Profile";
	}
	
	
	/// <summary>
	/// Scales an 80-unit banner from a 480-high reference to the main camera's visible height. For
	/// example, orthographicSize 5 gives a height of 10, and 10 * 80 / 480 ≈ 1.67, which the cast
	/// truncates to 1. This reads Camera.main, so a main camera must exist when the property is
	/// read.
	/// </summary>
	public static int Wp8HeightBanner {
		get {
			float sceneHeight = 480;
			float cameraSize = Camera.main.orthographicSize * 2;
			
			Debug.Log("Scene height = " + cameraSize + "Screen height = " + sceneHeight);
            float bannerHeight = (cameraSize * 80 ) / sceneHeight;
            Debug.Log("height Banner = " + bannerHeight);
            return (int)bannerHeight;
		}		
	}
}
