/*
 * Builds and wires the advertising back ends of the commerce module. SystemsAdvert maps each
 * COMMERCE_SYSTEM value to a display name and an SDK data folder, and its addSystem extension
 * creates the SDK handler object and the system component for one key. CommerceController calls
 * addSystem through addSelectSystem. InitModule then sorts the created systems into four
 * dictionaries by the interfaces they implement and the functions enabled in CommerceSettings,
 * starts fetching for each, and routes later show and hide calls by key. Offer wall credits come
 * back through addReward, which batches them until a reward callback is set.
 */
using ChartboostSDK;
using MIVIZA.Common;
using MIVIZA.Commerce.Settings;
using UnityEngine;

namespace MIVIZA.Commerce
{
    public static class SystemsAdvert
    {
        /// <summary>
        /// Builds a new array on each call with one slot per COMMERCE_SYSTEM value; slot i holds
        /// the name of the enum value cast from i, so the order follows the numeric values.
        /// </summary>
        public static string[] NameSystems
        {
            get
            {
                string[] data = new string[System.Enum.GetValues(typeof(COMMERCE_SYSTEM)).Length];
                for (byte i = 0; i < System.Enum.GetValues(typeof(COMMERCE_SYSTEM)).Length; i++)
                {
                    data[i] = SystemsAdvert.getNameSystem((COMMERCE_SYSTEM)i);
                }
                return data;
            }
        }

        /// <summary>
        /// Returns the SDK data folder for a system; any value without a case yields string.Empty,
        /// so callers must handle an empty path.
        /// </summary>
        public static string getDataPathSystem(COMMERCE_SYSTEM sys)
        {
            switch (sys)
            {
                case COMMERCE_SYSTEM.APP_LOVIN:
                    return AppLovinLIB.DataPath;

                case COMMERCE_SYSTEM.CHARTBOOST:
                    return ChartboostLIB.DataPath;

                case COMMERCE_SYSTEM.AD_AMAZON:
                    return AmazonNativeAdLIB.DataPath;

                case COMMERCE_SYSTEM.NATIVE_X:
                    return NativeXLIB.DataPath;

                case COMMERCE_SYSTEM.SUPERSONIC:
                    return SuperSonicLIB.DataPath;

                case COMMERCE_SYSTEM.ADSORB_CONNECTOR:
                    return AdsorbConnectorLIB.DataPath;

                case COMMERCE_SYSTEM.CENTER_PUB:
                    return PubCenterLIB.DataPath;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns a new list copied from the configured keys, so changing it does not touch
        /// CommerceSettings.DictCommerceSystem.
        /// </summary>
        public static System.Collections.Generic.List<COMMERCE_SYSTEM> actualSystems
        {
            get
            {
                return new System.Collections.Generic.List<COMMERCE_SYSTEM>(CommerceSettings.DictCommerceSystem.Keys);
            }
        }

        /// <summary>
        /// Display label per system; values without a case fall back to a fixed placeholder label.
        /// </summary>
        public static string getNameSystem(COMMERCE_SYSTEM sys)
        {
            switch (sys)
            {
                case COMMERCE_SYSTEM.APP_LOVIN:
                    return "App Lovin";

                case COMMERCE_SYSTEM.CHARTBOOST:
                    return "Chartboost";

                case COMMERCE_SYSTEM.CENTER_PUB:
                    return "PubCenter";

                case COMMERCE_SYSTEM.AD_AMAZON:
                    return "AmazonNative";

                case COMMERCE_SYSTEM.NATIVE_X:
                    return "NativeX";

                case COMMERCE_SYSTEM.ADSORB_CONNECTOR:
                    return "Adsorb connector";

                case COMMERCE_SYSTEM.SUPERSONIC:
                    return "SuperSonic";

                default:
                    return "!!!Defoult Manager";
            }
        }

        /// <summary>
        /// Вспомогательный метод который добавляет системы рекламы используемые проектом
        /// </summary>
        ///
        public static CommerceSystem addSystem(this CommerceController cont, GameObject systemsContainer, COMMERCE_SYSTEM key)
        {
            // handlerobj stays null for keys whose SDK needs no handler object (AD_AMAZON,
            // CENTER_PUB), and sys stays null for a key with no case, which the caller then
            // receives.
            GameObject handlerobj = null;
            CommerceSystem sys = null;

            switch (key)
            {
                // Each SDK branch creates its own handler GameObject carrying the SDK component,
                // while the system component goes onto the shared systemsContainer.
                case COMMERCE_SYSTEM.CHARTBOOST:
                    handlerobj = new GameObject("ChartboostHandler");

                    handlerobj.AddComponent<ChartboostSDK.Chartboost>();
                    sys = systemsContainer.AddComponent<ChartboostSystem>();
                    break;

                case COMMERCE_SYSTEM.NATIVE_X:
                    handlerobj = new GameObject("NativeXHandler");

                    handlerobj.AddComponent<NativeXHandler>();
                    sys = systemsContainer.AddComponent<NativeXSystem>();
                    break;

                case COMMERCE_SYSTEM.APP_LOVIN:
                    handlerobj = new GameObject("AppLovinHandler");

                    handlerobj.AddComponent<AppLovinHandler>();
                    sys = systemsContainer.AddComponent<AppLovinSystem>();
                    break;

                case COMMERCE_SYSTEM.SUPERSONIC:
                    handlerobj = new GameObject("SupersonicEvents");

                    handlerobj.AddComponent<SupersonicEvents>();
                    sys = systemsContainer.AddComponent<SuperSonicSystem>();
                    break;

                case COMMERCE_SYSTEM.ADSORB_CONNECTOR:
                    // This branch puts two components on the same handler object.
                    handlerobj = new GameObject("AdsorbConnectorEvents");

                    handlerobj.AddComponent<AdsorbAds>();
                    handlerobj.AddComponent<AdsorbEvents>();
                    sys = systemsContainer.AddComponent<AdsorbConnectorSystem>();
                    break;

                case COMMERCE_SYSTEM.AD_AMAZON:
                    sys = systemsContainer.AddComponent<AmazonNativeAdSystem>();
                    break;

                case COMMERCE_SYSTEM.CENTER_PUB:
                    sys = systemsContainer.AddComponent<PubCenterSystem>();
                    break;
            }

            // Handler objects are parented under the controller's GameObject, so they are
            // destroyed along with it; keys without a handler skip this step.
            if (handlerobj != null)
            {
                handlerobj.transform.SetParent(cont.gameObject.transform);
            }

            return sys;
        }
    }

    /// <summary>
    /// Класс реализует модуль системы использующий механику  Mediator.
    /// отвечает за получение микшлиентом базовых данных,и взоимодействия с ними.
    /// Имеет хранилище и передает настраиваемые данные в систему 
    /// </summary>
    /// <seealso cref="Module"/>
    public class CommerceController : Module<CommerceSystem, CommerceUpdater, CommerceStorage>
    {
        /// <summary>
        /// Receives batched offer wall credits; it is set through setRewardAction and may still be
        /// null when credits arrive.
        /// </summary>
        private UnityEngine.Events.UnityAction<int> rewardAction;
        /// <summary>
        /// Credits collected since the last delivery; cor_setReward resets it to 0 after handing
        /// them over.
        /// </summary>
        private int CountReward;

        public override MIVIZA.Common.MODULES ModuleID
        {
            get
            {
                return MIVIZA.Common.MODULES.COMMERCE;
            }
        }

        public override void createStorage()
        {
            storage = new CommerceStorage();
        }

        /// <summary>
        /// Called by the Module base with an integer system type, which is cast back to
        /// COMMERCE_SYSTEM and passed to the addSystem extension together with this controller's
        /// systemsContainer.
        /// </summary>
        protected override CommerceSystem addSelectSystem(int typeSystem)
        {
            return SystemsAdvert.addSystem(this, systemsContainer, (COMMERCE_SYSTEM)typeSystem);
        }

        /// <summary>
        /// These four maps are filled in InitModule; a key is present only if its system implements
        /// the matching interface and its configured function list contains the matching
        /// COMMERCE_FUNC.
        /// </summary>
        private System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IInterstutialSystem> intersSystems;

        private System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IStaticSystem> staticSystems;

        private System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IOfferSystem> offerSystems;

        private System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IOfferWallSystem> multiofferSystems;

        protected override void InitModule()
        {
            // Configured functions per system; every key in systems must also be a key here,
            // otherwise the dictionary indexer below throws KeyNotFoundException.
            System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, System.Collections.Generic.List<COMMERCE_FUNC>> dict = CommerceSettings.DictCommerceSystem;

            // specializator
            intersSystems = new System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IInterstutialSystem>();
            staticSystems = new System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IStaticSystem>();
            offerSystems = new System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IOfferSystem>();
            multiofferSystems = new System.Collections.Generic.Dictionary<COMMERCE_SYSTEM, IOfferWallSystem>();

            // parsing
            foreach (COMMERCE_SYSTEM key in systems.Keys)
            {
                // One system can land in several maps. For example, a system implementing
                // IInterstutialSystem and IStaticSystem with both INTERSTUTIAL and STATIC
                // configured is added to intersSystems and to staticSystems.
                if (systems[(int)key] is IInterstutialSystem)
                {
                    if (dict[key].Exists((COMMERCE_FUNC x) => { return x == COMMERCE_FUNC.INTERSTUTIAL; }))
                    {
                        intersSystems.Add(key, systems[(int)key] as IInterstutialSystem);
                    }
                }

                if (systems[(int)key] is IStaticSystem)
                {
                    if (dict[key].Exists((COMMERCE_FUNC x) => { return x == COMMERCE_FUNC.STATIC; }))
                    {
                        staticSystems.Add(key, systems[(int)key] as IStaticSystem);
                    }
                }

                if (systems[(int)key] is IOfferSystem)
                {
                    if (dict[key].Exists((COMMERCE_FUNC x) => { return x == COMMERCE_FUNC.OFFER; }))
                    {
                        offerSystems.Add(key, systems[(int)key] as IOfferSystem);
                    }
                }

                if (systems[(int)key] is IOfferWallSystem)
                {
                    if (dict[key].Exists((COMMERCE_FUNC x) => { return x == COMMERCE_FUNC.MULTIOFFER; }))
                    {
                        multiofferSystems.Add(key, systems[(int)key] as IOfferWallSystem);
                    }
                }
            }

            // active
            foreach (var key in intersSystems.Values)
            {
                // Fetching starts only after all sorting is finished, so each registered system is
                // asked once to fetch for every function it was registered under.
                key.fetchInterstutial();
            }

            foreach (var key in staticSystems.Values)
            {
                key.fetchStatic();
            }

            foreach (var key in offerSystems.Values)
            {
                key.fetchOffer(0);
            }

            foreach (var key in multiofferSystems.Values)
            {
                key.fetchOfferWall();
                // Only offer wall systems get addReward as their credit callback; the credits they
                // report are batched by addReward and cor_setReward.
                key.setAddCredites(addReward);
            }

            // debug
            Debug.Log("<color=green> " + this.ToString() + " complete initilisation! Commerce components: </color>");
            foreach (COMMERCE_SYSTEM key in intersSystems.Keys)
                Debug.Log("<color=green> interstutial System I = " + key.ToString() + " </color>");
            foreach (COMMERCE_SYSTEM key in staticSystems.Keys)
                Debug.Log("<color=green> static System ID = " + key.ToString() + " </color>");
            foreach (COMMERCE_SYSTEM key in offerSystems.Keys)
                Debug.Log("<color=green> offer System ID = " + key.ToString() + " </color>");
            foreach (COMMERCE_SYSTEM key in multiofferSystems.Keys)
                Debug.Log("<color=green> multioffer System ID = " + key.ToString() + " </color>");
        }

        public void showInterstutialBanner(COMMERCE_SYSTEM key, UnityEngine.Events.UnityAction<bool> result)
        {
            // Throws KeyNotFoundException if the key was not registered as an interstitial system
            // in InitModule; the result callback goes straight to the system.
            intersSystems[key].showInterstutial(result);
        }

        public void showStaticBanner(COMMERCE_SYSTEM key, UnityEngine.Events.UnityAction<bool> result, bool HideEndScene = true)
        {
            // Same lookup rule, using staticSystems: an unregistered key throws
            // KeyNotFoundException.
            staticSystems[key].showStatic(result);
        }

        public void hideStaticBanner(COMMERCE_SYSTEM key)
        {
            staticSystems[key].hideStatic();
        }

        public void showAllStaticBanner(bool HideEndScene = true)
        {
            // Shows every registered static banner with a null callback, so no result is reported
            // back.
            foreach (var key in staticSystems.Values)
                key.showStatic(null);
        }

        public void hideAllStaticBanner()
        {
            foreach (var key in staticSystems.Values)
                key.hideStatic();
        }

        public void showOfferBanner(COMMERCE_SYSTEM key, OfferData data)
        {
            // Throws KeyNotFoundException unless the key was registered in offerSystems.
            offerSystems[key].showOffer(data);
        }

        ///OfferWall
        public void showOfferWall(COMMERCE_SYSTEM key)
        {
            // Throws KeyNotFoundException unless the key was registered in multiofferSystems.
            multiofferSystems[key].showOfferWall();
        }

        public void setRewardAction(UnityEngine.Events.UnityAction<int> addCredites)
        {
            // Setting the callback lets a waiting cor_setReward deliver at its next two-second
            // check.
            rewardAction = addCredites;
        }

        private void addReward(int count)
        {
            // Credits add up while a delivery is pending, and only the first call of a batch
            // starts the coroutine. Example: addReward(5) and then addReward(3) before
            // rewardAction is set give one delivery of 8.
            CountReward += count;

            if (!progressReward)
            {
                progressReward = true;
                StartCoroutine(cor_setReward());
            }
        }

        /// <summary>
        /// True while a cor_setReward coroutine is running; it keeps a second coroutine from
        /// starting for the same batch.
        /// </summary>
        private bool progressReward = false;

        private System.Collections.IEnumerator cor_setReward()
        {
            // Polls every two seconds until a reward callback exists, so credits earned before
            // setRewardAction are kept rather than dropped.
            while (rewardAction == null)
            {
                yield return new UnityEngine.WaitForSeconds(2);
            }
            // Delivers the whole total, including credits added during the wait, then clears the
            // count and the flag so the next addReward starts a new batch.
            rewardAction(CountReward);
            CountReward = 0;
            progressReward = false;
        }
    }
}
