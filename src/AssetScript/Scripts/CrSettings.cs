/*
 * Holds build-wide switches in a ScriptableObject that is loaded once from Resources and read
 * through static getters: HD, free, two engine flags and the chosen platform. Every static getter
 * goes through Instance. The first read loads the "CrSettings" asset, or a fresh in-memory object
 * with the field defaults if none is found. CurrentPlatform turns the stored index into a PLATFORM
 * value, and the Enable*Build getters compare against it. GameSettings reads the HD, free and
 * platform values to pick its own asset, so they must be settled before GameSettings is first
 * used.
 */
using UnityEngine;


namespace Veltafen
{
public class CrSettings : ScriptableObject
{
    private const string mainSettingsAssetName = "CrSettings";
    private const string mainSettingsPath = "GameSettings/Resources";
    private const string mainSettingsAssetExtension = ".asset";

    /// <summary>
    /// Cached after the first lookup, so later reads skip Resources.Load.
    /// </summary>
    private static CrSettings instance;

    private static CrSettings Instance
    {
        get
        {
            if (instance == null)
            {
                // Looked up by asset name alone, so the asset must sit in a Resources folder under
                // exactly this name.
                instance = Resources.Load(mainSettingsAssetName) as CrSettings;
                if (instance == null)
                {
                    // This fallback is not saved as an asset and carries the defaults below, e.g.
                    // platform index 1 and every flag false.
                    instance = CreateInstance<CrSettings>();
                }
            }

            return instance;
        }
    }

    [SerializeField]
    private bool isHDBuild;

    [SerializeField]
    private bool isFreeBuild;

    [SerializeField]
    private bool isMIVIZAEngineLoad = false;
    [SerializeField] 
    private bool isAdvertingEngine = false;

    [SerializeField]
    private string[] listPlatform = SettingsAdvert.NamePlatforms;

    /// <summary>
    /// Index that CurrentPlatform casts straight to PLATFORM; it is not range-checked against
    /// listPlatform or the enum.
    /// </summary>
    [SerializeField]
    private int selectedPlatformIndex = 1;

    public int SelectedPlatformIndex
    {
        get { return selectedPlatformIndex; }
    }

    public string[] ListPlatform
    {
        get { return listPlatform; }
    }

    /// <summary>
    /// A value is stored and passed to DirtyEditor only when it differs; the flag setters follow
    /// the same pattern.
    /// </summary>
    public void SetPlatformIndex(int index)
    {
        if (selectedPlatformIndex != index)
        {
            selectedPlatformIndex = index;
            DirtyEditor();
        }
    }

    #region flags

    public bool IsHDBuild
    {
        get { return isHDBuild; }
        set
        {
            if (isHDBuild != value)
            {
                isHDBuild = value;
                DirtyEditor();

                // GameSettings builds its asset name from this HD flag, so
                // GameSettings.CleanInsance is called whenever the flag changes.
                GameSettings.CleanInsance();
            }
        }
    }

    public bool IsFreeBuild
    {
        get { return isFreeBuild; }
        set
        {
            if (isFreeBuild != value)
            {
                isFreeBuild = value;
                DirtyEditor();
            }
        }
    }

    public bool IsMIVIZAEngineLoad
    {
        get { return isMIVIZAEngineLoad; }
        set
        {
            if (isMIVIZAEngineLoad != value)
            {
                isMIVIZAEngineLoad = value;
                DirtyEditor();
            }
        }
    }

    public bool IsAdvertingEngine
    {
        get { return isAdvertingEngine; }
        set
        {
            if (isAdvertingEngine != value)
            {
                isAdvertingEngine = value;
                DirtyEditor();
            }
        }
    }


    #endregion

    #region getter

    public static PLATFORM CurrentPlatform
    {
        // Plain cast, so index 3 yields whatever PLATFORM member has value 3, or an unnamed enum
        // value if none does.
        get { return (PLATFORM)Instance.SelectedPlatformIndex; }
    }

    public static bool EnableGPBuild
    {
        get { return CurrentPlatform == PLATFORM.GOOGLE_PLAY; }
    }

    public static bool EnableAmazonBuild
    {
        get { return CurrentPlatform == PLATFORM.AMAZON; }
    }

    public static bool EnableAmazonUnderBuild
    {
        get { return CurrentPlatform == PLATFORM.AMAZON_UNDERGROUND; }
    }

    public static bool EnableNookBuild
    {
        get { return CurrentPlatform == PLATFORM.NOOK; }
    }

    public static bool EnableWP8Build
    {
        get { return CurrentPlatform == PLATFORM.WP8; }
    }

    public static bool EnableWSABuild
    {
        get { return CurrentPlatform == PLATFORM.WSA; }
    }

    public static bool EnableStandaloneBuild
    {
        get { return CurrentPlatform == PLATFORM.STANDALONE; }
    }

    public static bool EnableHDBuild
    {
        get { return Instance.IsHDBuild; }
    }

    public static bool EnableFreeBuild
    {
        get { return Instance.IsFreeBuild; }
    }

    public static bool EnableMIVIZAEngineLoad
    {
        get { return Instance.IsMIVIZAEngineLoad; }
    }
    public static bool EnableAdvertingEngine
    {
        get { return Instance.IsAdvertingEngine; }
    }

    #endregion

    private static void DirtyEditor()
    {
    }
}
}
