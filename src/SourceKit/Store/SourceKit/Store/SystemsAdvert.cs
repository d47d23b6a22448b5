/*
 * Maps STORE_SYSTEM values to display names and data paths, and creates the MonoBehaviour
 * component for a chosen system on the controller's container object. NameSystems feeds the editor
 * settings list, and actualSystems reads the selected systems back from the editor settings. Utils
 * holds the cache and PlayerPrefs keys shared with StoreController.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MIVIZA.Store
{
	public static class SystemsAdvert
	{
		public static string[] NameSystems 
		{
			get 
			{
				// The loop index itself is cast to STORE_SYSTEM, so enum values are expected to
				// run from 0 to count minus one; a value with no case gets the default label.
				string[] names = new string[Enum.GetValues(typeof(STORE_SYSTEM)).Length];
				for(int i = 0; i < Enum.GetValues(typeof(STORE_SYSTEM)).Length; i++)
				{
					names[i] = getNameSystem((STORE_SYSTEM)i);
				}
				return names;
			}
		}

		public static string getNameSystem(STORE_SYSTEM sys)
		{			
			switch(sys)
			{				
				case STORE_SYSTEM.FORTUMO :         return "Fortumo";
				case STORE_SYSTEM.MARKER_METRO :    return "Marker Metro";
			    case STORE_SYSTEM.NATIVE_AMAZON:    return "Amazon Native IAB";
				case STORE_SYSTEM.OPEN_IAB :        return "Open IAB";
				case STORE_SYSTEM.SOOMLA :          return "Soomla";
				case STORE_SYSTEM.WP8_TRIAL :       return "Wp8 Trial System";
				
				default : return "!!!Defoult Manager";
			}
		}
		
		/// <summary>
		/// Returns string.Empty for any system without a case.
		/// </summary>
		public static string getDataPathSystem(STORE_SYSTEM sys)
		{
			switch(sys)
			{
			case STORE_SYSTEM.FORTUMO : return FortumoLIB.DataPath;
			case STORE_SYSTEM.NATIVE_AMAZON : return AmazonNativeIABLIB.DataPath;
			case STORE_SYSTEM.OPEN_IAB : return OpenIABLIB.DataPath;
			case STORE_SYSTEM.SOOMLA : return SoomlaLIB.DataPath;
			case STORE_SYSTEM.MARKER_METRO : return MarkerMetroLIB.DataPath;
			case STORE_SYSTEM.WP8_TRIAL : return Wp8TrialLIB.DataPath;
				
			}
			return string.Empty;
		}

		public static List<STORE_SYSTEM> actualSystems		  
		{   get{  return new List<STORE_SYSTEM>(Settings.StoreSettings.DictStoreSystems.Keys);}   }
 
		/// <summary>
		/// Extension method on StoreController. It adds the matching component to systemsContainer
		/// and returns it, or returns null for an unlisted key. OpenIAB also gets a separate
		/// GameObject with OpenIABEventManager, parented under the controller's transform.
		/// </summary>
		public static StoreSystem addSystem( this StoreController cont, GameObject systemsContainer, STORE_SYSTEM key )
		{
			GameObject auxiliary = null;
			StoreSystem sys = null;
			switch ( key )
			{
				case STORE_SYSTEM.FORTUMO:
				{
					sys = systemsContainer.AddComponent <FortumoSystem>();  break;
				}
				case STORE_SYSTEM.OPEN_IAB :
				{
					sys = systemsContainer.AddComponent <OpenIABSystem>();

					//Needed for OpenIAB module
					auxiliary = new GameObject();
					auxiliary.AddComponent <OpenIABEventManager>();

					break;
				}	
			    case STORE_SYSTEM.MARKER_METRO:
				{
					sys = systemsContainer.AddComponent <MarkerMetroSystem>();  break;
				}
				case STORE_SYSTEM.SOOMLA:
				{
					sys = systemsContainer.AddComponent <SoomlaSystem>();  break;
				}
				case STORE_SYSTEM.NATIVE_AMAZON:
				{
					sys = systemsContainer.AddComponent <AmazonNativeIABSystem>(); break;
				}
				case STORE_SYSTEM.WP8_TRIAL:
				{
					sys = systemsContainer.AddComponent <Wp8TrialSystem>(); break;
				}
				
			}
			if( auxiliary != null )
				auxiliary.transform.SetParent ( cont.gameObject.transform );

			return sys;
		}
	}

	public class Utils
	{
		/// <summary>
		/// Cache key for the main store XML and PlayerPrefs key for the trial counter.
		/// </summary>
		public const string storeXmlKey = "STORE_MAIN";
		public const string storeTrialKey = "STORE_TRIAL";
	}

}
