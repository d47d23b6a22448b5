/*
 * Holds per-build game settings in a ScriptableObject whose asset is chosen from CrSettings:
 * product identity, version and feature flags. The first read of any instance-backed static getter
 * builds an asset name from the HD flag, the free flag and the platform name. It loads that asset
 * from Resources and caches it; if the asset is missing, a fresh object with the field defaults is
 * used instead. The instance properties wrap serialized fields and pass changes to DirtyEditor.
 * SaveSystem, Language and GovnoBank return fixed values and do not touch the asset.
 */
using UnityEngine;
using Veltafen.SaveSystem;


namespace Veltafen
{
public class GameSettings : ScriptableObject {
	
    private const string mainSettingsAssetName = "GameSettings";
    private const string mainSettingsPath = "GameSettings/Resources";
    private const string mainSettingsAssetExtension = ".asset";

    /// <summary>
    /// Cached once resolved, so later changes to CrSettings flags do not by themselves pick a
    /// different asset.
    /// </summary>
    private static GameSettings instance;

    private static GameSettings Instance
    {
        get
        {
            if (instance == null)
            {
                // The name is built in a fixed order of prefix, quality, price and platform. HD on
                // and free off gives "GameSettings_HD_Paid_" followed by
                // SettingsAdvert.getNamePlatform(CurrentPlatform); HD off and free on gives
                // "GameSettings_Normal_Free_" plus the platform name.
                string nameAsset = mainSettingsAssetName;
                
                if (CrSettings.EnableHDBuild)
                    nameAsset += "_HD";
                else
                    nameAsset += "_Normal";

                if (CrSettings.EnableFreeBuild)
                    nameAsset += "_Free_";
                else
                    nameAsset += "_Paid_";
                nameAsset += SettingsAdvert.getNamePlatform(CrSettings.CurrentPlatform);
                // Only a Resources asset with exactly this built name is found; any mismatch falls
                // through to the default object below.
                instance = Resources.Load(nameAsset) as GameSettings;
                if (instance == null)
                {
                    // In-memory fallback with the field initializer values, e.g. daily bonus and
                    // network features on, cheats and trial off.
                    instance = CreateInstance<GameSettings>();
                }
            }

            return instance;
        }
    }

    public static void CleanInsance()
    {
    }

    [SerializeField]
	private string productName = "Sherlock Holmes Adventure";

    [SerializeField]
	private string companyName = "Welvevel Games";

    [SerializeField]
	private string bundleIndeficatior = "com.WelvevelGames.SherlockHolmesFree";

    [SerializeField]
	private int bundleVersionCode = 1;

    [SerializeField]
	private string bundleVersion = "1.0.0";



    #region flags

    [SerializeField]
    private bool isCheets = false;
    [SerializeField]
    private bool isTrial = false;
    [SerializeField]
    private bool isLocalBank = false;


    [SerializeField]
    private bool isDailyBonus = true;
    [SerializeField]
    private bool isNetworkFeature = true;


    public string ProductName
    {
        get { return productName; }
        set
        {
            if (productName != value)
            {
                productName = value;
                DirtyEditor();
            }
        }
    }

    public string CompanyName
    {
        get { return companyName; }
        set
        {
            if (companyName != value)
            {
                companyName = value;
                DirtyEditor();
            }
        }
    }

    public string BundleIndeficatior
    {
        get { return bundleIndeficatior; }
        set
        {
            if (bundleIndeficatior != value)
            {
                bundleIndeficatior = value;
                DirtyEditor();
            }
        }
    }

    public int BundleVersionCode
    {
        get { return bundleVersionCode; }
        set
        {
            if (bundleVersionCode != value)
            {
                bundleVersionCode = value;
                DirtyEditor();
            }
        }
    }

    public string BundleVersion
    {
        get { return bundleVersion; }
        set
        {
            if (bundleVersion != value)
            {
                bundleVersion = value;
                DirtyEditor();
            }
        }
    }

    public bool IsCheets
    {
        get { return isCheets; }
        set
        {
            if (isCheets != value)
            {
                isCheets = value;
                DirtyEditor();
            }
        }
    }

    public bool IsTrial
    {
        get { return isTrial; }
        set
        {
            if (isTrial != value)
            {
                isTrial = value;
                DirtyEditor();
            }
        }
    }

    public bool IsDailyBonus
    {
        get { return isDailyBonus; }
        set
        {
            if (isDailyBonus != value)
            {
                isDailyBonus = value;
                DirtyEditor();
            }
        }
    }

    public bool IsNetworkFeature
    {
        get { return isNetworkFeature; }
        set
        {
            if (isNetworkFeature != value)
            {
                isNetworkFeature = value;
                DirtyEditor();
            }
        }
    }

    public bool IsLocalBank
    {
        get { return isLocalBank; }
        set
        {
            if (isLocalBank != value)
            {
                isLocalBank = value;
                DirtyEditor();
            }
        }
    }


    #endregion


    #region getter

    /// <summary>
    /// Each of these static getters goes through Instance, so whichever is called first triggers
    /// the asset lookup and, through it, the CrSettings load.
    /// </summary>
    public static bool EnableCheets
    {
        get { return Instance.IsCheets; }
    }

    public static bool EnableTrial
    {
        get { return Instance.IsTrial; }
    }

    public static bool EnableNetworkFeature
    {
        get { return Instance.IsNetworkFeature; }
    }

    public static bool EnableDailyBonus
    {
        get { return Instance.IsDailyBonus; }
    }

    public static bool LocalBank
    {
        get { return Instance.IsLocalBank; }
    }

    /// <summary>
    /// Static and not serialized, so it is never read from the asset; with no setter in this class,
    /// SaveSystem reports PlayPrefs.
    /// </summary>
    private static TypeSave currentSaveSystem = TypeSave.PlayPrefs;

    public static TypeSave SaveSystem
    {
        get { return currentSaveSystem; }
    }


    public static SystemLanguage Language
    {
        // A fixed value that does not depend on the device language or on the loaded asset.
        get { return SystemLanguage.English;}
    }

    public static bool GovnoBank
    {
        get { return false; }
    }

    #endregion

    private static void DirtyEditor()
    {
    }
}
}
