/*
 * Holds one user's id, name, level, avatar id and a comma-separated wishlist; GetWishObjects turns
 * that wishlist into collection entries through the game's collection resource manager. The
 * setters let UserDataManager refresh the player's copy from live stats.
 */
using System;
using System.Collections.Generic;
using Veltafen;
using Veltafen.Network;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen.Data {
	public class UserData {
		long userId;
		string name;
		int level;
		int avatar_id;
		List<IWallEntry> wall = new List <IWallEntry>();
		string wishlist = string.Empty;
	
		
		/// <summary>
		/// p_wishlist must not be null, because GetWishObjects calls Split on it; an empty string
		/// yields an empty list.
		/// </summary>
		public UserData(long userId, string name, int level, int avatar_id, string p_wishlist)
		{
			this.userId = userId;
			this.name = name;
			this.level = level;
			this.avatar_id = avatar_id;
			this.wall = new List<IWallEntry>();
			this.wishlist = p_wishlist;
		}
		
		public List<ICollectionInfo> GetWishObjects()
		{
			List<ICollectionInfo> collections = new List<ICollectionInfo>();
			
			string[] tokens = wishlist.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
			
			foreach(var s in tokens)
			{	
				// Example: "a, b,,c" splits into "a", " b" and "c" (the empty entry is dropped),
				// and each is trimmed before lookup; ids the manager cannot resolve are logged and
				// skipped.
				ICollectionInfo collectionInfo = Game.GetCollectionResourceManager().GetCollectionOrElement(s.Trim());
				if (collectionInfo != null )
				{
					collections.Add (collectionInfo);
				}
				else
				{
					Debug.Log ("Collection info for " + s + " not founded");
				}
			}
			
			return collections;
		}
		
		public override string ToString ()
		{
			return string.Format ("id: {0}  name: {1} level: {2} avatar: {3} wishlist: {4}", userId, name, level, avatar_id, wishlist);
		}
		
		public long GetId()
		{
			return this.userId;
		}
		
		public string GetHexIdString()
		{
			return TextUtils.GetHexString(this.userId);
		}

		public string GetName()
		{
			return this.name;
		}
		
		public int GetLevel()
		{
			return this.level;
		}
		
		public int GetAvatarId()
		{
			return this.avatar_id;
		}
		
		public void SetName(string str)
		{
			this.name = str;
		}
		
		public void SetLevel(int lvl)
		{
			this.level = lvl;
		}
		
		public void SetAvatar(int avaId)
		{
			this.avatar_id = avaId;
		}
		public string GetWishlist()
		{
			return this.wishlist;
		}
	}
}
