/*
 * String helpers: zero-padded time formats, placeholder replacement, random letter swaps, and
 * upper-case hex output.
 */
using System;

namespace Veltafen
{
	public class TextUtils
	{
		public static string FormatTime(int h, int m, int s)
		{
			// For example, (1, 5, 9) gives "01:05:09"; a value above 99 keeps all its digits.
			return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
		}

		public static string FormatTime(int m, int s)
		{
			return string.Format("{0:00}:{1:00}", m, s);
		}

		public static string ReplaceVar(string text, string var, string value)
		{
			return text.Replace(var, value);
		}

		public static string ReplaceVars(string text, string[] vars, string[] values)
		{
			// vars and values are paired by index, so values needs at least as many entries.
			// Replacements run in order, so a value that contains a later var gets replaced too.
			for (int i = 0; i < vars.Length; i++)
			{
				text = ReplaceVar(text, vars[i], values[i]);
			}
			return text;
		}

		// swaps count random pairs of letters
		public static string ShuffleString(string source, int count)
		{
			char[] chars = source.ToCharArray();
			// A swap may pick the same index twice, so the result can equal the source. Strings
			// shorter than two chars come back unchanged.
			for (int i = 0; i < count && chars.Length > 1; i++)
			{
				int a = Utils.Random.Next(chars.Length);
				int b = Utils.Random.Next(chars.Length);
				char c = chars[a];
				chars[a] = chars[b];
				chars[b] = c;
			}
			return new string(chars);
		}

		// the inverse of Convert.ToInt64(code, 16)
		public static string GetHexString(long value)
		{
			return Convert.ToString(value, 16).ToUpper();
		}
	}
}
