/*
 * Static helpers that compute room rewards. Base experience and silver come from the location's
 * reward for the player's rank there. They are reduced when enemies E0002 and E0003 affect the
 * location and raised by active bonuses. ComputeRoomRewardData combines these into a cached
 * RoomRewardData that GetRoomRewardData returns. GetMaxHealth adds the player's extra max health
 * to the level-based base health.
 */
using Veltafen.DataResources;

namespace Veltafen
{
	public class GamePlay
	{
		/// <summary>
		/// Affected values are the base values after enemy reductions, so with non-negative tags
		/// the diffs are zero or negative. The bonus additions hold only the extra amounts.
		/// </summary>
		public class RoomRewardData
		{
			public int BaseExp;
			public int BaseSilver;
			public int AffectedExp;
			public int AffectedSilver;

            public int BonusExpAddition;
            public int BonusSilverAddition;

			public int GetExpDiff()
			{
				return AffectedExp - BaseExp;
			}
			public int GetSilverDiff()
			{
				return AffectedSilver - BaseSilver;
			}
		}

		/// <summary>
		/// ComputeRoomRewardData replaces this and GetRoomRewardData returns it. It stays null
		/// until either one runs.
		/// </summary>
		private static RoomRewardData roomRewardData = null;

        public static int GetMaxHealth()
        {
            int baseMaxHealth = Res.GetGamePlayResourceManager().GetBaseMaxHealthForLevel(Game.GetPlayerStats().GetLevel());
			int healthAddition = Game.GetPlayerStats().GetMaxHealthAddition();
			return baseMaxHealth + healthAddition;
		}

		/// <summary>
		/// Reduces experience by the enemy's tag as a percent, multiplied by how many such enemies
		/// affect the location. For example, tag 10, 2 enemies and 100 exp give 20% off, so 80. The
		/// int cast truncates the reduction toward zero.
		/// </summary>
		public static int GetExpModifiedByEnemy(int baseExp, int locationId)
		{
			if (Singleton<EnemyManager>.GetSingleton(false).ExistEnemyWhichAffectOnLocation("E0002", locationId))
			{				
				UnityEngine.Debug.Log(string.Format("Exist enemy {0} which affect on location: {1}", "E0002", locationId));
				EnemyData enemy = Res.GetNpcResourceManager().GetEnemy("E0002");
                int enemyTag = enemy.GetTag() * Singleton<EnemyManager>.GetSingleton(false).GetEnemyWhichAffectOnLocationCount("E0002", locationId);
				
				float percent = enemyTag / 100.0f;
				
				int difference = (int)((float)baseExp * percent);
				baseExp = baseExp - difference;
			}
			return baseExp;
		}


        /// <summary>
        /// Same rule as GetExpModifiedByEnemy, but for silver and using enemy E0003.
        /// </summary>
        public static int GetSilverModifiedByEnemy(int baseSilver, int locationId)
        {
			if (Singleton<EnemyManager>.GetSingleton(false).ExistEnemyWhichAffectOnLocation("E0003", locationId))
            {				
				UnityEngine.Debug.Log(string.Format("Exist enemy {0} which affect on location: {1}", "E0003", locationId));
                EnemyData enemy = Res.GetNpcResourceManager().GetEnemy("E0003");
				int enemyTag = enemy.GetTag() * Singleton<EnemyManager>.GetSingleton(false).GetEnemyWhichAffectOnLocationCount("E0003", locationId);
				
                float percent = enemyTag / 100.0f;
                
                
                int difference = (int)((float)baseSilver * percent);
                baseSilver = baseSilver - difference;
            }
            return baseSilver;
        }


        /// <summary>
        /// The reward depends on the player's rank at this location, looked up by location id.
        /// </summary>
        public static int GetBaseRoomExp(Location location)
        {
            return location.GetReward().GetExp(Game.GetPlayerLocationsManager().GetLocationRank(location.GetId()));
        }

        public static int GetBaseRoomSilver(Location location)
        {
            return location.GetReward().GetSilver(Game.GetPlayerLocationsManager().GetLocationRank(location.GetId()));
        }

		/// <summary>
		/// Returns the last computed data. If ComputeRoomRewardData has not run, it returns a
		/// default of 5 for every base and affected value, with bonus additions left at 0.
		/// </summary>
		public static RoomRewardData GetRoomRewardData()
		{
			if (roomRewardData == null)
			{
				roomRewardData = new RoomRewardData
				{
					BaseExp = 5,
					BaseSilver = 5,
					AffectedExp = 5,
					AffectedSilver = 5,
				};
			}
			return roomRewardData;
		}
        public static void ComputeRoomRewardData(Location location)
        {
            int baseExp = GetBaseRoomExp(location);
            int baseSilver = GetBaseRoomSilver(location);
            // During manual step "ms_102", fixed rewards are used with bonus additions left at 0,
            // ignoring enemies and bonuses.
            if (Game.GetManualManager().GetCurrentStep() == "ms_102")
            {
                UnityEngine.Debug.Log("set room reward when ms_102");
                roomRewardData = new RoomRewardData
                {
                    BaseExp = 65,
                    BaseSilver = 100,
                    AffectedExp = 65,
                    AffectedSilver = 100,
                };
            }
            else
            {
                // Bonus additions are computed from the base values, not the enemy-reduced ones.
                UnityEngine.Debug.Log("set room reward to standard");
                roomRewardData = new RoomRewardData
                {
                    BaseExp = baseExp,
                    BaseSilver = baseSilver,
                    AffectedExp = GetExpModifiedByEnemy(baseExp, location.GetId()),
                    AffectedSilver = GetSilverModifiedByEnemy(baseSilver, location.GetId()),
                    BonusExpAddition = GetExpBonusModifiedValue(baseExp) - baseExp,
                    BonusSilverAddition = GetSilverBonusModifiedValue(baseSilver) - baseSilver,
                };
            }
        }

        /// <summary>
        /// Adds 15% for BON002 and then 35% for BON007 on the already raised value, truncating each
        /// step. For example, 100 becomes 115, then 115 + 40 = 155. Negative input is returned
        /// unchanged.
        /// </summary>
        public static int GetSilverBonusModifiedValue(int s)
        {
            int baseSilver = s;
            UnityEngine.Debug.Log("base silver: " + baseSilver);
            if (s >= 0)
            {
                if (Game.GetActiveBonusManager().HasActiveBonus("BON002"))
                {
                    double add = s * 0.15;
                    s += (int)add;
                    UnityEngine.Debug.Log("silver addition: "+add);
                }


                if (Game.GetActiveBonusManager().HasActiveBonus("BON007"))
                {
                    
                    UnityEngine.Debug.Log("silver addition: " + baseSilver);
                    double add = s * 0.35;
                    s += (int)add;
                   
                }
            } 
            return s;
        }


        /// <summary>
        /// Same compounding as the silver version, with BON001 (+15%) and BON006 (+35%). For
        /// example, 20 becomes 23, then 23 + 8 = 31.
        /// </summary>
        public static int GetExpBonusModifiedValue(int e)
        {
            int baseExp = e;
            
            if (e>= 0)
            {
                if (Game.GetActiveBonusManager().HasActiveBonus("BON001"))
                {
                    e += (int)(e * 0.15);
                }

                if (Game.GetActiveBonusManager().HasActiveBonus("BON006"))
                {
                    e += (int)(e * 0.35);
                }
            }
            return e;
        }

	}
}
