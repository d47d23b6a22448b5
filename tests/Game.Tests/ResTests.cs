// The game-data rules: levels, room records, exp/silver rewards with the player's bonuses.
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.PlayerAPI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each fact runs its body through Isolated.Run; the level and record bodies need only the
    /// loaded data, the reward body a started game with its player.
    /// </summary>
    public class ResTests
    {
        // what PreInit.Start loads before the first scene
        static void PreInitLoads()
        {
            // Loads the data only, with no scene and no player, which is enough for the
            // GamePlayResourceManager queries.
            Engine.Reset(Isolated.NewDataPath());
            Localization.LoadResources();
            Res.LoadResources();
        }

        [Fact] // job 11
        public void LevelReachedForExp() => Isolated.Run(typeof(ResTests), nameof(LevelReachedForExpBody));

        static void LevelReachedForExpBody()
        {
            PreInitLoads();
            GamePlayResourceManager gp = Res.GetGamePlayResourceManager();
            // No exp is level 1; GetExpForLevel(2) is the first exp of level 2, since one exp
            // below it is still level 1, and one past level 3's value is level 3.
            Assert.Equal(1, gp.GetLevelForExp(0));
            Assert.Equal(1, gp.GetLevelForExp(gp.GetExpForLevel(2) - 1));
            Assert.Equal(2, gp.GetLevelForExp(gp.GetExpForLevel(2)));
            Assert.Equal(3, gp.GetLevelForExp(gp.GetExpForLevel(3) + 1));
        }

        [Fact] // job 7
        public void RecordPointsForRoomTimeAndRank() => Isolated.Run(typeof(ResTests), nameof(RecordPointsForRoomTimeAndRankBody));

        static void RecordPointsForRoomTimeAndRankBody()
        {
            PreInitLoads();
            GamePlayResourceManager gp = Res.GetGamePlayResourceManager();
            // Float division keeps the fractions exact: a quarter of the base time earns more than
            // half of it, Hunter earns more than Beginner at half time, and the full base time
            // earns 0 at Hunter.
            int full = gp.GetBaseSearchTime();
            int fast = gp.GetRoomRecordPoints(full / 4f, LocationRank.Beginner);
            int slow = gp.GetRoomRecordPoints(full / 2f, LocationRank.Beginner);
            Assert.True(fast > slow && slow > 0);
            Assert.True(gp.GetRoomRecordPoints(full / 2f, LocationRank.Hunter) > slow);
            Assert.Equal(0, gp.GetRoomRecordPoints(full, LocationRank.Hunter));
        }

        [Fact] // job 17
        public void ExpAndSilverRewardsWithAndWithoutBonus() => Isolated.Run(typeof(ResTests), nameof(ExpAndSilverRewardsWithAndWithoutBonusBody));

        static void ExpAndSilverRewardsWithAndWithoutBonusBody()
        {
            Engine.Reset(Isolated.NewDataPath());
            Host.Scenes.Install();
            Engine.LoadScene("PreInit");
            // Waits for Game.Initialized, not the tutorial: the rewards need only the player's
            // stats.
            Assert.True(Engine.RunUntil(() => Veltafen.Game.Initialized(), 30));
            PlayerStats stats = Veltafen.Game.GetPlayerStats();

            // Each reward is compared with the value read just before it, so earlier totals don't
            // matter: 100 without a bonus adds 100.
            int silver = stats.GetSilver();
            new SilverReward(100).Process();
            Assert.Equal(silver + 100, stats.GetSilver());

            int exp = stats.GetExp();
            new ExpReward(100).Process();
            Assert.Equal(exp + 100, stats.GetExp());

            Veltafen.Game.GetActiveBonusManager().AddBonus("BON002"); // silver +15%
            Veltafen.Game.GetActiveBonusManager().AddBonus("BON001"); // exp +15%
            // With both bonuses each 100 adds 115, that is 100 × 1.15, for silver and exp alike.
            silver = stats.GetSilver();
            new SilverReward(100).Process();
            Assert.Equal(silver + 115, stats.GetSilver());

            exp = stats.GetExp();
            new ExpReward(100).Process();
            Assert.Equal(exp + 115, stats.GetExp());
            Engine.Quit();
        }
    }
}
