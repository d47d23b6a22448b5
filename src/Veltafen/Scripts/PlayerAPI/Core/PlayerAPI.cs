/*
 * Lists player stat kinds, with an all member numbered 7 placed before avatar.
 */
namespace Veltafen.PlayerAPI
{
    public enum StatsType
    {
        name,
        level,
        exp,
        silver,
        gold,
        health,
        max_health,
        all,
        avatar,
    }
}
