/*
 * Carries a snapshot of player stats in a stats-changed message. It is tagged with a StatsType and
 * can link the previous snapshot through OldParam.
 */
namespace Veltafen.PlayerAPI
{
  public class PlayerStatsParam
  {
    public StatsType StatsType { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int Exp { get; set; }

    public int Silver { get; set; }

    public int Gold { get; set; }

    public int Health { get; set; }

    public int MaxHealthAddition { get; set; }

    public PlayerStatsParam OldParam { get; set; }

    public int Avatar { get; set; }
  }
}
