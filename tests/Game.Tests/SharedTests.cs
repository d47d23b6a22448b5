// Shared parts: texts in the player's language, saves that outlive the process.
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each body is a static method handed to Isolated.Run by type and name; the save test passes
    /// one data path to two runs so the second reads what the first stored.
    /// </summary>
    public class SharedTests
    {
        [Fact] // job 33
        public void TextsReadInEnglishAfterPreInit() => Isolated.Run(typeof(SharedTests), nameof(TextsBody));

        static void TextsBody()
        {
            // A fresh path from Isolated.NewDataPath means no saved profile exists before PreInit
            // runs.
            Engine.Reset(Isolated.NewDataPath());
            Host.Scenes.Install();
            Engine.LoadScene("PreInit");
            Engine.Step(); // PreInit.Start: SaveManager.Init, Localization.LoadResources, Res.LoadResources

            // A known key gives its English text, the string extension GetText does the same
            // lookup and leaves %level% unfilled, and an unknown key comes back as the key itself.
            Assert.Equal("Close", Localization.GetText("btn_close"));
            Assert.Equal("Needs level %level%", "s5_needed_level".GetText());
            Assert.Equal("no_such_key", Localization.GetText("no_such_key"));
        }

        [Fact] // job 2
        public void ValueSavedOnProfileOutlivesRestart()
        {
            // One directory serves both runs; a new path for LoadBody would make it see a first
            // start again.
            string dir = Isolated.NewDataPath();
            Isolated.Run(typeof(SharedTests), nameof(SaveBody), dir);
            Isolated.Run(typeof(SharedTests), nameof(LoadBody), dir); // the process started anew
        }

        static void SaveBody(string dir)
        {
            Engine.Reset(dir);
            SaveManager.Init();
            Assert.True(SaveManager.FirstStart);
            SaveManager.SetInt("SHARED_TEST_VALUE", 42);
            SaveManager.SetString("SHARED_TEST_NAME", "saved");
            Engine.Quit(); // as Unity quits: PlayerPrefs saved
        }

        static void LoadBody(string dir)
        {
            Engine.Reset(dir);
            SaveManager.Init();
            // FirstStart is now false because SaveBody stored a profile under the same dir.
            Assert.False(SaveManager.FirstStart);
            Assert.Equal(42, SaveManager.GetInt("SHARED_TEST_VALUE"));
            Assert.Equal("saved", SaveManager.GetString("SHARED_TEST_NAME"));
            // RecordsServer is set after Init on a loaded profile too.
            Assert.NotNull(SaveManager.RecordsServer);
        }
    }
}
