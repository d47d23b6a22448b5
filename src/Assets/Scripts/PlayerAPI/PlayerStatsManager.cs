/*
 * Wraps one PlayerStats object and saves or restores its eight fields as a flat PlayerStatsSave
 * under its own key. Load replaces the stats with a new object and announces all stats at once
 * through MessageSender.
 */
using UnityEngine;

namespace Veltafen.PlayerAPI
{
  public class PlayerStatsManager : ISaveableObject, ISaveable<PlayerStatsManager.PlayerStatsSave>
  {
    private PlayerStats stats;

    public PlayerStats GetStats()
    {
      return this.stats;
    }

    public PlayerStatsManager(PlayerStats stats)
    {
      this.stats = stats;
    }

    /// <summary>
    /// Builds the stats directly from these values, in the same order PlayerStatsSave stores them.
    /// </summary>
    public PlayerStatsManager(string name, int level, int exp, int silver, int gold, int health, int maxHealthAddition, int avatar)
    {
      this.stats = new PlayerStats(name, level, exp, silver, gold, health, maxHealthAddition, avatar);
    }

    public PlayerStatsManager.PlayerStatsSave GetSaveable()
    {
      PlayerStatsManager.PlayerStatsSave playerStatsSave = new PlayerStatsManager.PlayerStatsSave();
      playerStatsSave.name = this.stats.GetName();
      playerStatsSave.level = this.stats.GetLevel();
      playerStatsSave.exp = this.stats.GetExp();
      playerStatsSave.silver = this.stats.GetSilver();
      playerStatsSave.gold = this.stats.GetGold();
      playerStatsSave.health = this.stats.GetHealth();
      playerStatsSave.maxHealthAddition = this.stats.GetMaxHealthAddition();
      playerStatsSave.avatar = this.stats.GetAvatar();
      return playerStatsSave;
    }

    public string GetSaveKey()
    {
      return "PLAYER_STATS";
    }

    public void Save()
    {
      SaveManager.Save(this);
    }

    /// <summary>
    /// With no saved data, the current stats stay and no message is sent. Because Load creates a
    /// new PlayerStats object, references taken from an earlier GetStats call still point at the
    /// old one.
    /// </summary>
    public void Load()
    {
      PlayerStatsManager.PlayerStatsSave playerStatsSave = SaveManager.Load<PlayerStatsManager.PlayerStatsSave>(this);
      Debug.Log("Load Player");
      if (playerStatsSave != null)
      {
        this.stats = new PlayerStats(playerStatsSave.name, playerStatsSave.level, playerStatsSave.exp, playerStatsSave.silver, playerStatsSave.gold, playerStatsSave.health, playerStatsSave.maxHealthAddition, playerStatsSave.avatar);
        // StatsType.all is passed, so the message covers every stat rather than a single one.
        MessageSender.SendPlayerStatsChangedMessage(this.stats.GetParam(StatsType.all));
      }
    }

    public class PlayerStatsSave
    {
      public string name;
      public int level;
      public int exp;
      public int silver;
      public int gold;
      public int health;
      public int maxHealthAddition;
      public int avatar;
    }
  }
}
