/*
 * Turns the PLATFORM and TYPE_SIZE enum values into display names. It builds full name lists by
 * casting each index to the enum, and reports the names for the current platform and build size,
 * both taken from CrSettings.
 */
using System;
using UnityEngine;

namespace Veltafen
{
	public class SettingsAdvert
	{
		public SettingsAdvert ()
		{
			
		}

		public static string[] NamePlatforms{
			get{
				// Entry i holds the name of the value numbered i, so the list matches the enum
				// only if its values run from 0 with no gaps.
				string[] retVal=new string[System.Enum.GetValues(typeof(PLATFORM)).Length];		
				for(int i=0;i<System.Enum.GetValues(typeof(PLATFORM)).Length;i++){
					retVal[i]=getNamePlatform((PLATFORM)i);
				}
				return retVal;
			}
		}



		public static string getNamePlatform (PLATFORM plt)
		{
			switch (plt) {
			case PLATFORM.AMAZON_UNDERGROUND:
				return "AmazonUnderground";
			case PLATFORM.AMAZON:
				return "Amazon";
			case PLATFORM.GOOGLE_PLAY:
				return "GooglePlay";
			case PLATFORM.IOS:
				return "iOS";
			case PLATFORM.MAC:
				return "MacOS";
			case PLATFORM.NOOK:
				return "Nook";
			case PLATFORM.OPERA_PUB:
				return "OperaPub";
			case PLATFORM.TAMALAKI:
				return "Tamalaki";
			case PLATFORM.WP8:
				return "WindowsPhone";
			case PLATFORM.WSA:
				return "WindowsStore";
			case PLATFORM.STANDALONE:
				return "Standalone";
			
			default:
				// Any PLATFORM value without its own case, such as one cast from a number outside
				// the enum, gets this fallback text.
				return "!!!Defoult Manager";
			}
		}

		public static string NameCurrentPlatform{
			get{
				return getNamePlatform (CrSettings.CurrentPlatform);
			}
		}

		public static string getNameSize(TYPE_SIZE plt){
			switch(plt){
			case TYPE_SIZE.HD:
				return "HD";
				case TYPE_SIZE.NORMAL:
				return "Normal";
				// Every size other than HD and NORMAL is named Universal.
				default:
				return "Universal";
			}
		}
		
		
		public static string[] NameSize{
			get{
				string[] retVal=new string[System.Enum.GetValues(typeof(TYPE_SIZE)).Length];
				for(int i=0;i<System.Enum.GetValues(typeof(TYPE_SIZE)).Length;i++){
					retVal[i]=getNameSize((TYPE_SIZE)i);
				}
				return retVal;
			}
		}
		
		
		public static string NameCurrentSize {
			get {
				// This returns only HD or Normal, so Universal is never reported as the current
				// size.
				if (CrSettings.EnableHDBuild)
					return getNameSize (TYPE_SIZE.HD);
				else
					return getNameSize (TYPE_SIZE.NORMAL);
			}
		}
	}
}
