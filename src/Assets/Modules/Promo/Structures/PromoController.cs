/*
 * Links promo system types to the promo module. SystemsAdvert gives PROMO_SYSTEM values display
 * labels and attaches the matching system component to a container object. PromoController is the
 * promo module. It creates the PromoStorage, builds its systems through addSelectSystem and loads
 * local promo data on first init. It then caches the animation and interstitial systems from fixed
 * slots in systems. Its public show and hide methods forward to those systems, taking banners and
 * step counts from storage. InitModule reads systems[2] and systems[3], and showPromoWindow reads
 * systems[1], so the systems list must already be filled in that order.
 */
using System;

namespace MIVIZA.Promo
{
    using UnityEngine;
    using Common;
    using Settings;

    public static class SystemsAdvert
    {
        public static string[] NameSystems
        {
            get
            {
                // One label is built per enum value by casting indexes 0 to Length-1 back to
                // PROMO_SYSTEM, which requires the values to run contiguously from zero; with
                // three values it returns the labels for 0, 1 and 2.
                string[] strs = new string[System.Enum.GetValues(typeof(PROMO_SYSTEM)).Length];
                for (int i = 0; i < System.Enum.GetValues(typeof(PROMO_SYSTEM)).Length; i++)
                {
                    strs[i] = getNameSystem((PROMO_SYSTEM)i);
                }
                return strs;
            }
        }

        public static string getNameSystem(PROMO_SYSTEM sys)
        {
            switch (sys)
            {
                case PROMO_SYSTEM.SIMPLE_PROMO_WINDOW:
                    return "Started promo window";
                case PROMO_SYSTEM.INITERSTUTIAL:
                    return "Interstutial";
                case PROMO_SYSTEM.STATIC_ANIMATION:
                    return "Static animation";
                default:
                    // Values with no case get this placeholder label instead of an exception.
                    return "!!!Defoult Manager";
            }
        }

        public static PromoSystem addSystem(this PromoController cont, GameObject systemsContainer, PROMO_SYSTEM key)
        {
            PromoSystem sys = null;
            // There is no default branch, so a key without a case attaches nothing and returns
            // null.
            switch (key)
            {
                case PROMO_SYSTEM.INITERSTUTIAL:
                    sys = systemsContainer.AddComponent<PromoInterstutialSystem>();
                    break;

                case PROMO_SYSTEM.STATIC_ANIMATION:
                    sys = systemsContainer.AddComponent<PromoStaticAnimationSystem>();
                    break;

                case PROMO_SYSTEM.SIMPLE_PROMO_WINDOW:
                    sys = systemsContainer.AddComponent<PromoStartedWindowSystem>();
                    break;

            }
            return sys;
        }
    }

	public class PromoController : Module<PromoSystem, PromoUpdater, PromoStorage>
	{
		public override void createStorage()
		{
			// The storage is shared with the systems, which read banners from it.
			storage = new PromoStorage();
		}

        public override MODULES ModuleID
        {
            get { return MODULES.PROMO; }
        }

        /// <summary>
        /// Инициализация локальной версии рекламы
        /// </summary>
        public override void FirstInitModule(ModuleSettings settings)
        {
            // The XML file and image folder are taken from static PromoSettings members, not from
            // the settings argument.
            Utils.addLocalPromoDataInMemory(PromoSettings.MainXmlFile, PromoSettings.ImageFolderPath);
        }

        protected override PromoSystem addSelectSystem(int typeSystem)
        {
            // The integer from the base class is cast directly to PROMO_SYSTEM, so it must equal
            // an enum value for a component to be added.
            return SystemsAdvert.addSystem(this, systemsContainer, (PROMO_SYSTEM)typeSystem);            
        }

        protected override void InitModule()
        {
            // The fixed slots depend on the order in which systems were added. If a slot holds
            // another type, the as cast stores null, and showStatic, hideStatic or
            // showInterstutial would then throw.
            animationSystem = systems[2] as PromoStaticAnimationSystem;
            interstutialSystem = systems[3] as PromoInterstutialSystem;
            Debug.Log("<color=green> " + ToString() + " complete initilisation! Actual banners = " + storage.BannerList.Count + " </color>");
        }

        private PromoStaticAnimationSystem animationSystem;
        public void showStatic()
        {
            animationSystem.showStatic();
        }

        public void hideStatic()
        {
            animationSystem.hideStatic();
        }

    
        private PromoInterstutialSystem interstutialSystem;

        public int StepShowInterstutial
        {
            // This value comes from the shared storage, not from the interstitial system.
            get { return storage.StepShow; }
        }

        public void showInterstutial()
        {
            Debug.Log("show Promo intersturial banner");
            // The banner comes from storage.NextBanner, so storage decides which banner is shown
            // next.
            interstutialSystem.showIntersturialBanner(storage.NextBanner);
        }

        public void showPromoWindow()
        {
            (systems[1] as PromoStartedWindowSystem).showStartedWindow();
        }
	}
}
