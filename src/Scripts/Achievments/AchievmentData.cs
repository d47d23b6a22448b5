/*
 * Holds one achievement as read from XML: its id, localization keys for name and text, an icon
 * path and its list of ranks. VerifyRank finds a rank entry by its number and hands the check to
 * that rank's conditions.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Veltafen;
using Veltafen.DataResources;

namespace Veltafen.Achievments
{
	public class AchievmentData
	{

		private string id;
		private string name;
		private string text;
		private Texture2D texture;
		private string texturePath;
		
		private List<AchievmentRankData> rankDatas; 
		
		public AchievmentData (string id, string name, string text, string texturePath, List<AchievmentRankData> ranks)
		{
			this.id = id;
			this.name = name;
			this.text = text;
			this.texturePath = texturePath;
			this.rankDatas = ranks;
		}

		/// <summary>
		/// Matches on the rank number stored in each entry, not on list position, and returns null
		/// when no entry has it.
		/// </summary>
		public AchievmentRankData GetRankData(int nextNotOpenedRank){ 
			foreach (AchievmentRankData ard in rankDatas) {
				if (ard.Rank == nextNotOpenedRank)
					return ard;
			}

			return null;
		}

		// verify conditions from achievment rank data
		public bool VerifyRank(int nextNotOpenedRank){
			AchievmentRankData ard = GetRankData (nextNotOpenedRank);
			if (ard != null) {
				return ard.VerifyConditions();
			} else {
				Debug.LogError ("Rank " + nextNotOpenedRank + " for achievment " + id + " not founded");
			}

			return false;
		}

		public string Id{get{return id;}}
		/// <summary>
		/// Name and Text hold localization keys and translate them on every read, while ToString
		/// prints the raw keys.
		/// </summary>
		public string Name{get{return Localization.GetText (name);}}
		public string Text{get{return Localization.GetText (text);}}
		public Texture2D Icon{
			get{
				// Passes the field by ref so the helper can fill it from texturePath.
				Utils.LoadTexture(ref texture,this.texturePath);
				return texture;
			}
		}
		
		public List<AchievmentRankData> Ranks{get{return rankDatas;}}
		
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendFormat ("Achievment: {0}  Name: {1}", id, name);
			sb.AppendLine ();
			sb.AppendFormat ("Text: {0}", text);
			sb.AppendLine ();
			foreach (AchievmentRankData ard in rankDatas) {
				sb.AppendLine(ard.ToString());
			}
			sb.AppendLine ();
			return sb.ToString ();
		}
	}
}
