/*
 * Holds the player's stats. Each mutator first copies the value it is about to change into
 * oldParam, then changes it and broadcasts a GetParam snapshot tagged with a StatsType, so
 * listeners see both the new and the previous value. Add methods clamp the result, bump game
 * counters and save. Most Set methods only notify. SetExp neither notifies nor touches oldParam.
 * Health is kept at or below a maximum.
 */
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen.PlayerAPI
{
	public class PlayerStats
	{
		private string name;

		private int level;

		private int exp;

		private int silver;

		private int gold;

		private int health;

		private int maxHealthAddition;

		private int avatar;

		private int enterRoomCount;

		private int enterRoomCountForBanner;

		/// <summary>
		/// Previous values for the snapshots. Each mutator updates only its own field here, so the
		/// other fields keep what was stored earlier, starting with the constructor values.
		/// </summary>
		private PlayerStatsParam oldParam;

		public PlayerStats(string n, int lev, int ex, int silv, int g, int h, int maxH, int avatar)
		{
			this.name = n;
			this.level = lev;
			this.exp = ex;
			this.silver = silv;
			this.gold = g;
			this.health = h;
			this.maxHealthAddition = maxH;
			this.avatar = avatar;
			// Caps starting health at the level's base maximum plus the addition; with a base of
			// 100 and an addition of 20, a health of 150 becomes 120.
			int maxHealth = Res.GetGamePlayResourceManager().GetBaseMaxHealthForLevel(this.level) + this.maxHealthAddition;
			if (this.health > maxHealth)
			{
				this.health = maxHealth;
			}
			this.oldParam = new PlayerStatsParam
			{
				Name = this.name,
				Level = this.level,
				Exp = this.exp,
				Silver = this.silver,
				Gold = this.gold,
				Health = this.health,
				MaxHealthAddition = this.maxHealthAddition,
				Avatar = this.avatar
			};
		}

		/// <summary>
		/// Resets fields without recording oldParam or sending stats messages; the HUD is
		/// re-initialized directly instead.
		/// </summary>
		public void ResetPlayer()
		{
			if (CrSettings.EnableStandaloneBuild)
			{
				this.name = SaveManager.CurrentProfile.Name;
			}
			else
			{
				this.name = "Player";
			}
			this.level = 1;
			this.exp = 0;
			this.silver = 0;
			this.gold = 0;
			this.maxHealthAddition = 0;
			this.health = GamePlay.GetMaxHealth();
			this.avatar = 1;
			// The HUD is refreshed only when the singleton lookup returns one.
			if (Singleton<HUDPanel>.GetSingleton(false))
			{
				Singleton<HUDPanel>.GetSingleton(false).Init(this.GetParam(StatsType.all));
			}
		}

		public void SetAvatar(int ava)
		{
			int oldAvatar = this.avatar;
			this.oldParam.Avatar = oldAvatar;
			this.avatar = ava;
			MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.avatar));
			Debug.Log("Avatar message sended");
			Game.Save();
			if (Game.StorageManager.PlayerInitialized())
			{
				Game.StorageManager.WriteUser(this.name, this.level, this.avatar);
			}
		}

		public int GetAvatar()
		{
			return this.avatar;
		}

		public void SetRoomEnterCount(int count)
		{
			this.enterRoomCount = count;
		}

		/// <summary>
		/// This parameterless overload increments by one instead of assigning.
		/// </summary>
		public void SetRoomEnterCount()
		{
			this.enterRoomCount++;
		}

		public int GetRoomEnterCount()
		{
			return this.enterRoomCount;
		}

		public void SetRoomEnterCountForBanner(int count)
		{
			this.enterRoomCountForBanner = count;
		}

		public void SetRoomEnterCountForBanner()
		{
			this.enterRoomCountForBanner++;
		}

		public int GetRoomEnterCountForBanner()
		{
			return this.enterRoomCountForBanner;
		}

		public void SetName(string name)
		{
			string name2 = this.name;
			this.oldParam.Name = name2;
			this.name = name;
			// Only a real change is broadcast, but saving and the storage write happen either way.
			if (name2 != this.name)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.name));
			}
			Game.Save();
			// Storage is written only after the storage manager reports the player initialized.
			if (Game.StorageManager.PlayerInitialized())
			{
				Game.StorageManager.WriteUser(this.name, this.level, this.avatar);
			}
		}

		public string GetName()
		{
			return this.name;
		}

		/// <summary>
		/// Bonuses stack in sequence, each truncated to int; for e = 100, the first gives 115 and
		/// the second gives 115 + 40 = 155. Negative values pass unchanged.
		/// </summary>
		public int GetExpBonusModifiedValue(int e)
		{
			if (e >= 0)
			{
				if (Game.GetActiveBonusManager().HasActiveBonus("BON001"))
				{
					double addition = (double)e * 0.15;
					e += (int)addition;
				}

				if (Game.GetActiveBonusManager().HasActiveBonus("BON006"))
				{
					double addition = (double)e * 0.35;
					e += (int)addition;
				}
			}
			return e;
		}

		public void AddExp(int e, bool applyBonus)
		{
			int oldExp = this.exp;
			this.oldParam.Exp = this.exp;
			if (applyBonus)
			{
				e = this.GetExpBonusModifiedValue(e);
			}
			this.exp += e;
			// The level is derived from total exp. On any level change, the level and max-health
			// messages go out before the exp message.
			int levelForExp = Res.GetGamePlayResourceManager().GetLevelForExp(this.exp);
			if (levelForExp != this.level)
			{
				this.oldParam.Level = this.level;
				this.level = levelForExp;
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.level));
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.max_health));
				if (Game.GetPlayerLocationsManager() != null)
				{
					Game.GetPlayerLocationsManager().UpdateLockedLocations();
				}
				Game.GetGameCountersManager().SetCounter("AC_PLAYER_LEVEL_N", this.level);
				if (Game.StorageManager.PlayerInitialized())
				{
					Game.StorageManager.WriteUser(this.name, this.level, this.avatar);
				}
			}
			// Adding zero exp sends no exp message.
			if (oldExp != this.exp)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.exp));
			}
		}

		public int GetExp()
		{
			return this.exp;
		}

		/// <summary>
		/// Assigns exp and level silently, with no messages, oldParam update or save.
		/// </summary>
		public void SetExp(int count)
		{
			this.exp = count;
			this.level = Res.GetGamePlayResourceManager().GetLevelForExp(count);
		}

		/// <summary>
		/// Same stacking as for exp; for s = 10, the first bonus gives 11 (1.5 truncated) and the
		/// second gives 14 (3.85 truncated).
		/// </summary>
		public int GetSilverBonusModifiedValue(int s)
		{
			int baseSilver = s;
			Debug.Log("base silver: " + baseSilver);
			if (s >= 0)
			{
				if (Game.GetActiveBonusManager().HasActiveBonus("BON002"))
				{
					double addition = (double)s * 0.15;
					s += (int)addition;
					Debug.Log("silver addition: " + addition);
				}

				if (Game.GetActiveBonusManager().HasActiveBonus("BON007"))
				{
					Debug.Log("silver addition: " + baseSilver);
					double addition = (double)s * 0.35;
					s += (int)addition;
				}
			}
			return s;
		}

		public void AddSilver(int s, bool applyBonus = false)
		{
			int oldSilver = this.silver;
			this.oldParam.Silver = oldSilver;
			if (applyBonus)
			{
				s = this.GetSilverBonusModifiedValue(s);
			}
			this.silver += s;
			// Silver is floored at zero; with silver 5 and s = -8 the result is 0, while the added
			// message still carries -8.
			if (this.silver < 0)
			{
				this.silver = 0;
			}
			if (s > 0)
			{
				Game.GetGameCountersManager().IncreaseCounter("AC_ADD_N_SILVER", s);
			}
			if (oldSilver != this.silver)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.silver));
				MessageSender.SendPlayerSilverAddedMessage(s);
			}
			// The clamped total is mirrored under its own key before the general save.
			SaveManager.SetInt("NUMBER_OF_COINS", silver);
			Game.Save();
		}

		public void SetSilver(int s)
		{
			int oldSilver = this.silver;
			this.oldParam.Silver = oldSilver;
			this.silver = s;
			if (oldSilver != this.silver)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.silver));
			}
		}

		public void AddGold(int g, bool applyBonus = false)
		{
			int oldGold = this.gold;
			this.oldParam.Gold = oldGold;
			// Gold is floored at zero, like silver, and the added message carries the requested g.
			this.gold += g;
			if (this.gold < 0)
			{
				this.gold = 0;
			}
			if (oldGold != this.gold)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.gold));
				MessageSender.SendPlayerGoldAddedMessage(g);
			}
			SaveManager.SetInt("NUMBER_OF_BUXES", this.gold);
			Game.Save();
		}

		public void SetGold(int g)
		{
			int oldGold = this.gold;
			this.oldParam.Gold = oldGold;
			this.gold = g;
			if (oldGold != this.gold)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.gold));
			}
		}

		public int GetSilver()
		{
			return this.silver;
		}

		public int GetGold()
		{
			return this.gold;
		}

		public void AddHealth(int h)
		{
			int oldHealth = this.health;
			this.oldParam.Health = oldHealth;
			// Clamped to the range from zero to the maximum; with health 90, a maximum of 100 and
			// h = 30, the result is 100, but the counter still grows by 30.
			this.health += h;
			if (this.health < 0)
			{
				this.health = 0;
			}
			if (this.health > GamePlay.GetMaxHealth())
			{
				this.health = GamePlay.GetMaxHealth();
			}
			if (h > 0)
			{
				Game.GetGameCountersManager().IncreaseCounter("AC_RESTORE_N_HEALTH", h);
			}
			if (oldHealth != this.health)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.health));
			}
			Game.Save();
		}

		public bool IsFullHealth()
		{
			return this.health >= GamePlay.GetMaxHealth();
		}

		/// <summary>
		/// Caps only at the maximum and does not save, unlike AddHealth.
		/// </summary>
		public void SetHealth(int h)
		{
			int oldHealth = this.health;
			this.oldParam.Health = oldHealth;
			this.health = h;
			if (this.health > GamePlay.GetMaxHealth())
			{
				this.health = GamePlay.GetMaxHealth();
			}
			Debug.Log("heath: " + this.health);
			if (oldHealth != this.health)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.health));
			}
		}

		public int GetHealth()
		{
			return this.health;
		}

		public int GetLevel()
		{
			return this.level;
		}

		public int GetMaxHealthAddition()
		{
			return this.maxHealthAddition;
		}

		public void AddMaxHeathAddition(int val)
		{
			int oldMaxHealthAddition = this.maxHealthAddition;
			this.oldParam.MaxHealthAddition = oldMaxHealthAddition;
			this.maxHealthAddition += val;
			if (oldMaxHealthAddition != this.maxHealthAddition)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.max_health));
			}
		}

		public void SetMaxHealthAddition(int val)
		{
			int oldMaxHealthAddition = this.maxHealthAddition;
			this.oldParam.MaxHealthAddition = oldMaxHealthAddition;
			this.maxHealthAddition = val;
			if (oldMaxHealthAddition != this.maxHealthAddition)
			{
				MessageSender.SendPlayerStatsChangedMessage(this.GetParam(StatsType.max_health));
			}
		}

		/// <summary>
		/// Builds a fresh snapshot of every field plus the change type, and attaches the current
		/// oldParam.
		/// </summary>
		public PlayerStatsParam GetParam(StatsType type)
		{
			return new PlayerStatsParam
			{
				StatsType = type,
				Name = this.name,
				Level = this.level,
				Exp = this.exp,
				Silver = this.silver,
				Gold = this.gold,
				Health = this.health,
				MaxHealthAddition = this.maxHealthAddition,
				Avatar = this.avatar,
				OldParam = this.oldParam
			};
		}
	}
}
