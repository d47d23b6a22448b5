/*
 * Static helpers for a Unity game: loading prefabs and textures from Resources, instantiating
 * prefabs, random numbers, time splitting, list shuffling and a cached device class. The panel,
 * dialog, text and platform loaders pick an HD or Normal folder from CrSettings.EnableHDBuild. All
 * loaders take a ref and load only while it is empty, so later calls keep the first result. The
 * device property computes once, caching into dev behind the checkSize flag.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

namespace Veltafen
{
	public class Utils
	{
		public static Device dev;
		
		/// <summary>
		/// Shared by Shuffle and the Random property; RandBetween uses UnityEngine.Random instead.
		/// </summary>
		private static System.Random random = new System.Random();
		
		public static bool checkSize = false;
		
		public static System.Random Random
		{
			get
			{
				return random;	
			}
		}
		
		public static float RandBetween(float a, float b)
		{
			// UnityEngine.Random.value spans 0 to 1 inclusive, so b itself can be returned; a=2,
			// b=4, value 0.5 gives 3.
			return a + UnityEngine.Random.value * (b - a);
		}
		public static GameObject CreateObject(string resourceId)
		{
			GameObject resource = Resources.Load(resourceId, typeof(GameObject)) as GameObject;
			
			if(resource)
			{
				GameObject obj = UnityEngine.Object.Instantiate(resource) as GameObject;
				return obj;
			}
			else
			{
				// Logs and returns null, so callers must check the result.
				UnityEngine.Debug.Log("Prefab not exist: " + resourceId);
				return null;
			}
		}
		public static void LoadPanelPrefab(ref GameObject prefab, string name)
		{
			String path = String.Empty;

            if (CrSettings.EnableHDBuild)
			{
				path = "Panels/HD/" + name ;
			}
			else
			{
				path = "Panels/Normal/" + name ;	
			}
			
			if(!prefab)
			{
				prefab = Resources.Load(path,typeof(GameObject)) as GameObject;
			}
		}
		public static void LoadDialogPrefab(ref GameObject prefab, string name)
		{
			String path = String.Empty;
	
            if (CrSettings.EnableHDBuild)
			{
				path = "Dialogs/HD/" + name ;
			}
			else
			{
				path = "Dialogs/Normal/" + name ;	
			}
			
			if(!prefab)
			{
				prefab = Resources.Load(path,typeof(GameObject)) as GameObject;
			}
		}
		public static void LoadTextPrefab(ref GameObject prefab, string name)
		{
			String path = String.Empty;
			
            if (CrSettings.EnableHDBuild)
			{
				path = "Texts/HD/" + name ;
			}
			else
			{
				path = "Texts/Normal/" + name ;	
			}
			
			if(!prefab)
			{
				prefab = Resources.Load(path,typeof(GameObject)) as GameObject;
			}
		}
		public static void LoadPlatformPrefab(ref GameObject prefab, string name)
		{
			// Returns before building the path when a prefab is already set.
			if(prefab)return;
			
			string path = string.Empty;

            if (CrSettings.EnableHDBuild)
			{
				path = "Platform/HD/";
			}
			else
			{
				path = "Platform/Normal/";	
			}
			
			path += name;
			
			prefab = Resources.Load(path,typeof(GameObject)) as GameObject;
		}
		public static void LoadPrefab(ref GameObject prefab, string path)
		{	
			if(!prefab)
			{
				prefab = Resources.Load(path,typeof(GameObject)) as GameObject;
			}
		}
		public static void LoadTexture(ref Texture2D tex, string path)
		{
			if(tex == null)
			{
				tex = Resources.Load(path,typeof(Texture2D)) as Texture2D;	
			}	
		}
		/// <summary>
		/// Whole days are dropped: 90000 seconds gives h=1, m=0, s=0.
		/// </summary>
		public static void Sec2HMS(int secs, out int h, out int m, out int s)
		{
			TimeSpan interval = TimeSpan.FromSeconds(secs);
			h = interval.Hours;
			m = interval.Minutes;
			s = interval.Seconds;
		}
		/// <summary>
		/// Shuffles a copy, leaving sourceList unchanged.
		/// </summary>
		public static List<T> Shuffle<T>(List<T> sourceList)
		{
			List<T> list = new List<T>();
			
			for(int i = 0; i < sourceList.Count; i++)
			{
				list.Add(sourceList[i]);
			}
			if (list.Count < 2)
				return list;
			
			for (int i = list.Count - 1; i > 0; i--)
			{
				// Next(i + 1) picks from 0 to i inclusive, so an element may stay in place, which
				// keeps every order equally likely.
				int ind = random.Next(i + 1);
				
				T tmp = list[i];
				list[i] = list[ind];
				list[ind] = tmp;
			}
			
			return list;
		}
		public static bool int2bool(int i)
		{
			return i != 0;
		}
		public static int bool2int(bool b)
		{
			return b ? 1 : 0;	
		}
		
		public static Device device
		{
			get
			{
				if (!checkSize)
	            {
					// With no dpi the aspect ratio decides: 1024x768 gives 1.33, below 1.4, so HD.
					if(Screen.dpi == 0)
					{
						dev = ((float)Screen.width / (float)Screen.height) < 1.4f? Device.HD : Device.SD;	
					}
					else
					{
						// Width in inches: 2048 pixels at 264 dpi is about 7.8, above 5, so HD.
						dev = ((float)Screen.width / Screen.dpi) > 5? Device.HD : Device.SD;
					}
					
	                // Setting the public checkSize back to false forces a fresh check on the next
	                // read.
	                checkSize = true;
	            }
	            return dev;
			}
		}
	}
}
