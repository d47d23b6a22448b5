/*
 * Keeps the social module's SocialData settings and the statistic system passed to Create;
 * assigning Settings of any other type stores null because of the as cast.
 */
using MIVIZA.Common;
using UnityEngine;
using MIVIZA;

namespace MIVIZA.SocialNetwork {
	public class SocialStorage : AbstractStorage {
		private SocialData settings;
		public override ModuleSettings Settings {
			get {
				return settings;
			}
			set {
				settings = value as SocialData;
			}
		}
		
		public SocialData CommerceSettings
		{
			get
			{
				return settings;
			}
		}

		public SocialStorage(){}
		
		#region implemented abstract members of AbstractStorage

		public override void Create(StatisticSystem statistic)
		{
			this.statistic = statistic;
		}

		public override void Init()
		{
		}
		#endregion
	}
}
