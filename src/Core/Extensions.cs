/*
 * Extension helpers used across the game: sprite sizing and texturing, list casting, joining and
 * chunking, random picks and shuffles through Utils.Random, button enabling, panel transitions
 * started by name, reward lookup and XML attribute parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;
using UnityEngine;
using Veltafen.DataResources;


namespace Veltafen {
	
	public static class Extensions {

		/// <summary>
		/// Fits the longer side to size and keeps the aspect ratio: a 200x100 sprite with size 50
		/// becomes 50x25, and a square takes the else branch.
		/// </summary>
		public static void SetMaxSize(this SpriteBase sb, float size) {
			if (sb.width > sb.height)
				sb.SetSize(size, (sb.height / sb.width) * size);
			else
				sb.SetSize((sb.width/sb.height) * size, size);
		}

		/// <summary>
		/// Casts each element through object, so only reference or unboxing casts apply, and the
		/// first incompatible element throws InvalidCastException.
		/// </summary>
		public static List<V> ToType<U,V>(this List<U> list) {
			List<V> newList = new List<V>();
			foreach (U u in list)
				newList.Add((V)((object)u));
			return newList;
		}

		public static void SetTex(this SpriteBase sb, Texture2D tex) {
			sb.SetTexture(tex);
			sb.SetUVs(new Rect(0, 0, 1, 1));
		}

		/// <summary>
		/// Appends a comma after each element, then trims the last one: [1,2,3] gives "1,2,3", and
		/// an empty or null list gives an empty string.
		/// </summary>
		public static string AsString<T>(this List<T> lst) {
			if (lst == null)
				return string.Empty;
			string result = string.Empty;
			foreach (T elem in lst) {
				result = result + elem.ToString() + ",";
			}
			if (result.Length > 0)
				result = result.Substring(0, result.Length - 1);
			return result;
		}
		
		public static void EnableButton(this UIButton btn, EZValueChangedDelegate func = null, string btnTitle = null) {
			btn.controlIsEnabled = true;
			btn.SetValueChangedDelegate(func);
			if (!string.IsNullOrEmpty(btnTitle))
				btn.Text = btnTitle;
		}

		public static void DisableButton (this UIButton btn) {
			btn.SetValueChangedDelegate(null);
			btn.controlIsEnabled = false;
		}

		/// <summary>
		/// Groups items in order by repeatedly taking and skipping count items: 7 items with count
		/// 3 give groups of 3, 3 and 1, and the caller's list is left unchanged.
		/// </summary>
		public static List<List<T>> Split<T>(this List<T> list, int count) {
			List<List<T>> result = new List<List<T>>();
			
			while (list.Count > 0) {
				List<T> group = list.Take(count).ToList();
				result.Add(group);
				list = list.Skip(count).ToList();
			}
			return result;
		}

//		AnimationClip

		public static void SetCurves(this AnimationClip clip, Type type, string[] properties, AnimationCurve[] curves) {
			for (int i = 0; i < properties.Length; i++) {
				clip.SetCurve(string.Empty, type, properties[i], curves[i]);
			}
		}
//		Array
		public static T GetRandomElement<T>(this T[] objects) {
			return objects[Utils.Random.Next(0, objects.Length)];
		}
//		List

		public static T GetRandomElement<T>(this List<T> objects) {
			return (objects[Utils.Random.Next(0, objects.Count)]);
		}
//		MonoBehaviour
		public static UIPanel Panel(this MonoBehaviour mb) {
			return mb.GetComponent<UIPanel>();
		}
		
		#region UIPanel animations

		public static void BringInForward(this UIPanel p) {
			p.StartTransition("Bring In Forward");
		}
		
		#region Dissmiss

		public static void DismissForward(this UIPanel p) {
			p.StartTransition("Dismiss Forward");
		}
		#endregion

		/// <summary>
		/// Shuffles a copy from the end down, swapping slot i with an index j drawn by Next(0, i +
		/// 1), so the input array keeps its order.
		/// </summary>
		public static T[] Shuffle<T>(this T[] array) {
			T[] resArray = new T[array.Length];
			for (int i = 0; i < array.Length; i++) 
				resArray[i] = array[i];
			for (int i = resArray.Length - 1; i >= 1; i--) {
				int j = Utils.Random.Next(0, i + 1);
				T temp = resArray[j];
				resArray[j] = resArray[i];
				resArray[i] = temp;
			}
			return resArray;
		}

		/// <summary>
		/// Returns the first num items of a shuffled copy, capped at the array length: num 5 on 3
		/// items returns all 3 in random order.
		/// </summary>
		public static T[] SelectRandomSubarray<T>(this T[] array, int num) {
			T[] resArray = new T[Math.Min(num, array.Length)];
			T[] shuffledArray = array.Shuffle();
			for (int i = 0; i < Math.Min(num, array.Length); i++) {
				resArray[i] = shuffledArray[i];
			}
			return resArray;
		}

		#endregion
		

		public static T GetRewardOfType<T>(this List<Reward> rewards, RewardType rType) {
			foreach (Reward r in rewards) {
				if (r.GetRewardType() == rType)
					return (T)((object)r);
			}
			return default(T);
		}

		/// <summary>
		/// Int parsing uses the current culture, while float parsing uses the invariant culture, so
		/// "1.5" reads the same under every device locale.
		/// </summary>
		public static int GetIntAttribute(this XmlNode node, string attrName) {
			return Int32.Parse(node.Attributes[attrName].Value);
		}

		public static string GetStringAttribute(this XmlNode node, string attrName) {
			return node.Attributes[attrName].Value;
		}

		public static float GetFloatAttribute(this XmlNode node, string attrName) {
			return float.Parse(node.Attributes[attrName].Value, CultureInfo.InvariantCulture);
		}

		public static void SetMaterialColorAlpha(this SpriteBase sprite, float alpha) {
			Color clr = sprite.GetComponent<Renderer>().material.GetColor("_Color");
			sprite.GetComponent<Renderer>().material.SetColor("_Color", 
			                    new Color(clr.r, clr.g, clr.b, alpha));
		}
	}
}
