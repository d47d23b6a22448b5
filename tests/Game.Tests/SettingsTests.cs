// Settings, profiles, loading tips and cheats: jobs 2, 24, 33, 34.
using System;
using System.Linq;
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;
using Veltafen.Quests;
using Xunit;
using GameApi = Veltafen.Game;

using static Game.Tests.Play;

namespace Game.Tests
{
    public class SettingsTests
    {
        // the build flags as the settings assets hold them (the editor's build settings): standalone platform, cheats
        internal static void BuildFlags(bool standalone, bool cheats)
        {
            // The callers set these before the game starts; a flag passed as false is left as the
            // asset has it.
            if (standalone)
                Play.BuildSettings<CrSettings>().SetPlatformIndex((int)PLATFORM.STANDALONE);
            if (cheats)
                Play.BuildSettings<GameSettings>().IsCheets = true;
        }

        // a control the engine made as the child named after its field
        static T Child<T>(Component panel, string field) where T : Component
        {
            // Find gives null for a missing child, and GetComponent on it then throws.
            return panel.transform.Find(field).GetComponent<T>();
        }

        [Fact] // job 24
        public void MusicVolumeKeptAfterRestart()
        {
            string dir = Isolated.NewDataPath();
            // Both runs share one directory, so the second run reads what the first one saved.
            Isolated.Run(typeof(SettingsTests), nameof(MusicSliderBody), dir);
            Isolated.Run(typeof(SettingsTests), nameof(MusicAfterRestartBody), dir);
        }

        static void MusicSliderBody(string dir)
        {
            StartPastTutorial(dir);
            Press(HUDPanel.GetSingleton().buttonsInfo.settingsButton);
            // A slider value set before the panel listens to its sliders would not reach the music
            // manager.
            Engine.RunSeconds(0.5f); // the panel reads the volumes, then listens to its sliders
            Child<UISlider>(Find<SettingsPanel>(), "musicSlider").Value = 0.2f;
            Assert.Equal(0.2f, MusicManager.GetSingleton().GetVolume());
            // the credits, from the panel's about button; once faded in, a tap on their back closes them
            Press(Child<UIButton>(Find<SettingsPanel>(), "aboutButton"));
            // The credits need time to fade in before a tap on their back closes them.
            Engine.RunSeconds(5);
            Assert.Contains("Welvevel Games", Find<CreditsPanel>().GetComponentInChildren<UIListItemContainer>().Text); // the developers' names
            Engine.Tap(Camera.main.WorldToScreenPoint(Find<CreditsPanel>().transform.Find("CreditsBack").position));
            Assert.True(Engine.RunUntil(() => Find<CreditsPanel>() == null && !GameApi.GetWindowState().ExistWindows(), 10));
            // The save is written before the back key quits.
            GameApi.Save();
            // the back key quits (SystemButton); the host then quits as Unity does (OnApplicationQuit, the saves written)
            Engine.SetKey(KeyCode.Escape, true);
            Engine.Step();
            Assert.True(Engine.QuitRequested);
            Engine.Quit();
        }

        static void MusicAfterRestartBody(string dir)
        {
            StartPastTutorial(dir);
            // The volume set in the first run must come back after a new start.
            Assert.Equal(0.2f, MusicManager.GetSingleton().GetVolume());
        }

        [Fact] // job 24
        public void NightmareModeReloadsScene() => Isolated.Run(typeof(SettingsTests), nameof(NightmareBody));

        static void NightmareBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            // the story's end: set SC0008 charged, chapter quest CHQ0008 completed
            GameApi.GetQuestManager().ForceRunQuest("CHQ0008");
            GameApi.GetPlayerStoryCollectionManager().Collect("SC0008");
            GameApi.GetQuestManager().CompleteQuests(QuestType.charge_story_collection);
            Assert.True(GameApi.GetQuestManager().IsCompleted("CHQ0008"));
            Engine.RunSeconds(1);
            // Windows left from the story's end are removed so the settings button can be pressed.
            GameApi.GetWindowState().RemoveAllWindows();
            string scene = Application.loadedLevelName;
            // The old SceneManager is kept: a reload shows as that object destroyed and a new one
            // present.
            SceneManager sceneObject = SceneManager.GetSingleton(false);

            Press(HUDPanel.GetSingleton().buttonsInfo.settingsButton);
            Engine.RunSeconds(0.5f);
            Assert.True(Child<UIButton>(Find<SettingsPanel>(), "switchModeButton").Tap());

            Assert.True(Engine.RunUntil(() => !sceneObject && SceneManager.GetSingleton(false), 20));
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(GameMode.nightmare, GameApi.GetGameState().GetGameMode());
        }

        [Fact] // job 2
        public void ProfilesKeepTheirOwnProgress()
        {
            string dir = Isolated.NewDataPath();
            Isolated.Run(typeof(SettingsTests), nameof(ProfilesBody), dir);
            Isolated.Run(typeof(SettingsTests), nameof(ProfilesAfterRestartBody), dir);
        }

        // the panel's views (its prefab holds three), by the profile each shows (an empty one: id <= 0, not a profile)
        static SimpleProfileView View(Func<SimpleProfileView, bool> which)
        {
            // First throws when no view matches.
            return UnityEngine.Object.FindObjectsOfType<SimpleProfileView>().First(which);
        }

        // a tap on the HUD's profile picture (the standalone build's)
        static ProfilePanel OpenProfiles()
        {
            Engine.Tap(Camera.main.WorldToScreenPoint(Find<HUDProfile>().transform.position));
            return Find<ProfilePanel>();
        }

        static void EnterName(string name)
        {
            var dialog = Find<InputNameDialog>();
            Child<UITextField>(dialog, "nameTextField").Type(name);
            Assert.True(Child<UIButton>(dialog, "okButton").Tap());
            Engine.Step();
        }

        static void ProfilesBody(string dir)
        {
            BuildFlags(true, false);
            StartPastTutorial(dir);
            int firstId = SaveManager.CurrentProfile.ID;
            GameApi.GetPlayerStats().AddGold(111);
            int firstGold = GameApi.GetPlayerStats().GetGold();

            // create: the empty second view, then its create button and a name
            ProfilePanel panel = OpenProfiles();
            // The panel's prefab holds three views, whether or not each has a profile.
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<SimpleProfileView>().Length);
            SimpleProfileView empty = View(v => !SaveManager.ProfileList.ContainsKey(v.id));
            Assert.True(empty.profileButton.Tap());
            // The load button on an empty view creates a profile and asks for its name; the same
            // button later loads it.
            Assert.True(panel.loadButton.Tap());
            EnterName("Second");
            // The empty view carries the new profile's id only after the name is entered.
            int secondId = empty.id;
            Assert.NotEqual(firstId, secondId);
            Assert.Equal("Second", SaveManager.ProfileList[secondId].Name);

            // load it: the game reloads with its own (new) progress
            Assert.True(panel.loadButton.Tap());
            Engine.RunSeconds(1);
            Assert.Equal(secondId, SaveManager.CurrentProfile.ID);
            // The new profile starts with its own gold, not the first profile's.
            Assert.NotEqual(firstGold, GameApi.GetPlayerStats().GetGold());
            // The new profile begins with the tutorial again, so it is skipped here too.
            GameApi.GetManualManager().SkipManual();
            CloseWindows();
            GameApi.GetPlayerStats().AddGold(222);
            int secondGold = GameApi.GetPlayerStats().GetGold();

            // rename the other one: the player keeps the name he plays under
            string playerName = GameApi.GetPlayerStats().GetName();
            panel = OpenProfiles();
            Assert.True(View(v => v.id == firstId).profileButton.Tap());
            Assert.True(panel.renameButton.Tap());
            EnterName("Other");
            Assert.Equal("Other", SaveManager.ProfileList[firstId].Name);
            Assert.Equal(playerName, GameApi.GetPlayerStats().GetName());
            Assert.True(panel.closeButton.Tap());
            Engine.Step();

            // rename the current one; its delete button stays hidden and the save manager refuses it
            panel = OpenProfiles();
            Assert.True(panel.renameButton.Tap());
            EnterName("Renamed");
            Assert.Equal("Renamed", SaveManager.CurrentProfile.Name);
            // The current profile's delete button is hidden, so its Tap returns false.
            Assert.False(panel.deleteButton.Tap());
            // Deleting the current profile is refused by the save manager as well.
            SaveManager.deleteProfile(secondId);
            Assert.True(SaveManager.ProfileList.ContainsKey(secondId));
            Assert.True(panel.closeButton.Tap());
            Engine.Step();

            GameApi.Save();
            Engine.Quit();
            // The second run starts anew, so both profiles' gold goes to it through a file in the
            // shared directory.
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "gold.txt"), firstGold + " " + secondGold);
        }

        static void ProfilesAfterRestartBody(string dir)
        {
            BuildFlags(true, false);
            // The file holds the first profile's gold, then the second's, split by one space.
            int[] gold = System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "gold.txt")).Split(' ').Select(int.Parse).ToArray();
            StartPastTutorial(dir);
            Assert.Equal("Renamed", SaveManager.CurrentProfile.Name);
            Assert.Equal(gold[1], GameApi.GetPlayerStats().GetGold());

            // back to the first profile: its own gold
            ProfilePanel panel = OpenProfiles();
            // The first profile is the listed one that is not current.
            SimpleProfileView first = View(v => SaveManager.ProfileList.ContainsKey(v.id) && v.id != SaveManager.CurrentProfile.ID);
            Assert.True(first.profileButton.Tap());
            Assert.True(panel.loadButton.Tap());
            Engine.RunSeconds(1);
            Assert.Equal(first.id, SaveManager.CurrentProfile.ID);
            Assert.Equal(gold[0], GameApi.GetPlayerStats().GetGold());
        }

        [Fact] // job 33
        public void SceneChangeShowsLocalizedTip() => Isolated.Run(typeof(SettingsTests), nameof(TipBody));

        static void TipBody()
        {
            StartPastTutorial(Isolated.NewDataPath());
            // Reloading the current scene brings up the loading panel with a tip.
            ObjectUtils.LoadLevel(Application.loadedLevelName);
            string tip = Child<SpriteText>(Find<LoadLevelPanel>(), "tipsText").Text;
            Assert.False(string.IsNullOrEmpty(tip));
            Assert.DoesNotContain("tips_", tip);
            // A tip must be the text of one of tips_001 to tips_049; a leftover "tips_" would mean
            // an unresolved key.
            Assert.Contains(tip, Enumerable.Range(1, 49).Select(i => Localization.GetText("tips_" + i.ToString("000"))));
        }

        [Fact] // job 34
        public void CheatAddsGold() => Isolated.Run(typeof(SettingsTests), nameof(CheatBody));

        static void CheatBody()
        {
            BuildFlags(false, true);
            StartPastTutorial(Isolated.NewDataPath());
            Assert.NotNull(Find<Cheets>());
            int gold = GameApi.GetPlayerStats().GetGold();
            // The cheat is found by its button label, so the text must match that label exactly.
            GUI.PressedButtons.Add("+ 1 000 dollars");
            Engine.Step();
            Assert.Equal(gold + 1000, GameApi.GetPlayerStats().GetGold());

            // the purchase item asks billing for its pack, which answers unpaid: nothing given
            string asked = null;
            OpenIABEventManager.purchaseFailedEvent += (code, message) => asked = message;
            GUI.PressedButtons.Add("Purchares Item");
            // Billing answers through purchaseFailedEvent a few frames later.
            Engine.RunFrames(5);
            Assert.Contains("bp007", asked);
            Assert.Equal(gold + 1000, GameApi.GetPlayerStats().GetGold());
        }
    }
}
