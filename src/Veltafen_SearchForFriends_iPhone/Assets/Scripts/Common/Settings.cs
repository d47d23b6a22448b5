/*
 * Holds fixed game settings in static fields, exposed through getters and read-only properties,
 * and chooses the game language. Standalone builds return the language set in GameSettings.
 * Otherwise a Russian or English system language is returned and stored in PlayerPrefs under
 * LANGUAGE_KEY as "ru" or "en". Any other system language falls back to English and writes
 * nothing.
 */
using UnityEngine;
using Veltafen;

namespace Veltafen
{
    public class Settings
    {		
        /// <summary>
        /// The fields are private and this class has no setters, so these values stay at their
        /// initial values.
        /// </summary>
        private static string gameLanguage = "en";
        private static int gameVersion = 10;
		private static bool loaded = false;
		private static bool tutorialEnabled = true;
		private static bool forceTutorial = false;
		private static int disableInterval = 180;
		private static int goldForLevel = 7;
		private static int healthAdditionForLevel = 10;
		private static string updateGameLink = "https://itunes.apple.com/us/app/idYOUR_APP_ID";
		private static string reviewLink = "https://itunes.apple.com/us/app/idYOUR_APP_ID";
		
		
		private static string LANGUAGE_KEY = "LANGUAGE";

		public static SystemLanguage GetLanguage() {
			
			// Standalone builds return early, so they never write the language to PlayerPrefs.
			if (CrSettings.EnableStandaloneBuild) {
				return GameSettings.Language;
			}
			if (Application.systemLanguage == SystemLanguage.Russian) {
				if ( !CrSettings.EnableStandaloneBuild ) {
					PlayerPrefs.SetString(LANGUAGE_KEY, "ru");
				}
				return SystemLanguage.Russian;
			}
			else if (Application.systemLanguage == SystemLanguage.English) {
				if ( !CrSettings.EnableStandaloneBuild ) {
					PlayerPrefs.SetString(LANGUAGE_KEY, "en");
				}
				return SystemLanguage.English;
			}
			return SystemLanguage.English;
		}

        public static int GetGameVersion()
        {
            return gameVersion;
        }
		
		public static bool IsTutorialEnabled() {
			return tutorialEnabled;
		}
		
		public static bool IsForceTutorial() {
			return forceTutorial;
		}
		
		public static int GetDisableInterval() {
			return disableInterval;
		}
		
		public static int GoldForLevel {
			get {
				return goldForLevel;
			}
		}
		
		public static int HealthAdditionForLevel {
			get {
				return healthAdditionForLevel;
			}
		}
		
		public static string UpdateGameLink {
			get {
				return updateGameLink;
			}
		}
		
		public static string ReviewLink {
			get {
				return reviewLink;
			}
		}

		public static bool IsLoaded()
		{
			return true;
		}
	

    }
}
