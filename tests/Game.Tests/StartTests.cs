// The start: job 1 (scene 0 to the map, the player created, saved and loaded again) and job 3 (the first-start name).
using UnityEngine;
using Veltafen;
using Xunit;
using GameApi = Veltafen.Game;

using static Game.Tests.Play;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesMapAndKeepsPlayer()
        {
            // The same dir is passed to both runs, so the second run starts on the profile, gold
            // and saved keys the first one left.
            string dir = Isolated.NewDataPath();
            Isolated.Run(typeof(StartTests), nameof(FirstRunBody), dir);
            Isolated.Run(typeof(StartTests), nameof(SecondRunBody), dir);
        }

        static void FirstRunBody(string dir)
        {
            // StartGame comes from Play through the using static import and drives the game from
            // scene 0 to the map.
            StartGame(dir);
            Assert.Equal("map_FirstFloor", Application.loadedLevelName);
            // The map is expected to be scene id 15 in SceneManager.
            Assert.Equal(15, Singleton<SceneManager>.GetSingleton(false).GetSceneId());
            Assert.True(SaveManager.FirstStart);
            Assert.NotNull(GameApi.GetPlayer());
            Assert.True(SaveManager.HasKey("PLAYER_STATS"));   // saved on the way (Game.Save)
            // The manual is skipped, then 1234 gold added and saved explicitly before Quit, so the
            // second run can find it.
            GameApi.GetManualManager().SkipManual();
            GameApi.GetPlayerStats().AddGold(1234, false);
            GameApi.Save();
            Engine.Quit();
        }

        static void SecondRunBody(string dir)
        {
            StartGame(dir);
            Assert.Equal("map_FirstFloor", Application.loadedLevelName);
            Assert.False(SaveManager.FirstStart);
            // On a later start no name dialog is open.
            Assert.Empty(Object.FindObjectsOfType<InputNameDialog>());
            // The check uses >= rather than equality, so gold given on start is tolerated.
            Assert.True(GameApi.GetPlayerStats().GetGold() >= 1234);
        }

        [Fact]
        public void FirstStartNamesPlayer() => Isolated.Run(typeof(StartTests), nameof(FirstStartNamesPlayerBody));

        static void FirstStartNamesPlayerBody()
        {
            // A new data path makes this a first start, so the name dialog is shown.
            StartGame(Isolated.NewDataPath());
            var dialog = Object.FindObjectOfType<InputNameDialog>();
            Assert.NotNull(dialog);
            // Children are found by object name; renaming nameTextField or okButton breaks this
            // test.
            var field = dialog.transform.Find("nameTextField").GetComponent<UITextField>();
            var ok = dialog.transform.Find("okButton").GetComponent<UIButton>();

            // An empty name: Tap still returns true, but the dialog stays open and the player
            // keeps a non-empty name.
            field.Type("");
            Assert.True(ok.Tap());
            Engine.Step();
            // Unity's bool conversion of an object is true while it is not destroyed.
            Assert.True(dialog);   // refused: still open
            Assert.NotEqual("", GameApi.GetPlayerStats().GetName());

            field.Type("Sherlock");
            Assert.True(ok.Tap());
            Engine.Step();
            Assert.False(dialog);
            Assert.Equal("Sherlock", GameApi.GetPlayerStats().GetName());
            // The accepted name is inside the PLAYER_STATS saved string, so accepting a name also
            // saves.
            Assert.Contains("Sherlock", SaveManager.GetString("PLAYER_STATS"));
        }
    }
}
