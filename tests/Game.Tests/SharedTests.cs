// Shared parts (issue 4): texts in the player's language, saves that outlive the process.
using System;
using System.IO;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Xunit;

namespace Game.Tests
{
    public class SharedTests
    {
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "shared-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact] // job 33
        public void TextsReadInEnglishAfterPreInit()
        {
            Engine.Reset(TempDir());
            Host.Scenes.Install();
            Engine.LoadScene("PreInit");
            Engine.Step(); // PreInit.Start: SaveManager.Init, Localization.LoadResources, Res.LoadResources

            Assert.Equal("Close", Localization.GetText("btn_close"));
            Assert.Equal("Needs level %level%", "s5_needed_level".GetText());
            Assert.Equal("no_such_key", Localization.GetText("no_such_key"));
            Assert.DoesNotContain("tips_", new TipsManager().GetRandomTip());
        }

        [Fact] // job 2
        public void ValueSavedOnProfileOutlivesRestart()
        {
            string dir = TempDir();
            Engine.Reset(dir);
            SaveManager.Init();
            Assert.True(SaveManager.FirstStart);
            int profileId = SaveManager.CurrentProfile.ID;
            SaveManager.SetInt("SHARED_TEST_VALUE", 42);
            SaveManager.SetString("SHARED_TEST_NAME", "saved");
            Engine.Quit(); // as Unity quits: PlayerPrefs saved

            Engine.Reset(dir);
            SaveManager.Init();
            Assert.False(SaveManager.FirstStart);
            Assert.Equal(profileId, SaveManager.CurrentProfile.ID);
            Assert.Equal(42, SaveManager.GetInt("SHARED_TEST_VALUE"));
            Assert.Equal("saved", SaveManager.GetString("SHARED_TEST_NAME"));
            Assert.NotNull(SaveManager.RecordsServer);
        }
    }
}
