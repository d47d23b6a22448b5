using System.Linq;
using System.Reflection;
using UnityEngine;
using Veltafen;
using Xunit;
using GameApi = Veltafen.Game;

namespace Game.Tests
{
    // The game started as the host starts it, and what a player does on it: shared by the jobs' tests.
    public static class Play
    {
        // from scene 0 until the map is up and the tutorial handled (on a first start it runs from ms_100)
        public static void StartGame(string dir)
        {
            // Every start resets the engine onto the given data directory, so two runs on one
            // directory share a save and a new directory is a first start.
            Engine.Reset(dir);
            Host.Scenes.Install();
            Engine.LoadScene("PreInit");
            // GetSingleton(false) is null until the controller exists, so it is tested before
            // IsTutorialHandled is asked.
            Assert.True(Engine.RunUntil(() => Singleton<GameController>.GetSingleton(false)
                && Singleton<GameController>.GetSingleton(false).IsTutorialHandled(), 60));
        }

        // the same, then the tutorial skipped
        public static void StartPastTutorial(string dir)
        {
            StartGame(dir);
            SkipTutorial();
        }

        // what the tutorial's skip button does, and the first start's name dialog put away
        public static void SkipTutorial()
        {
            GameApi.GetManualManager().SkipManual();
            // The manual's skip leaves its panels and, on a first start, the name dialog open;
            // these are put away before the test goes on.
            CloseWindows();
        }

        public static void CloseWindows()
        {
            foreach (LearningPanel p in Object.FindObjectsOfType<LearningPanel>()) p.Hide(null);
            // The dialog's okButton is tapped with whatever name it already holds.
            foreach (InputNameDialog d in Object.FindObjectsOfType<InputNameDialog>()) Button(d, "okButton").Tap(); // the first start's name, as given
            // The next step must start on an idle map: no window left and no loading panel.
            Assert.True(Engine.RunUntil(() => !GameApi.GetWindowState().ExistWindows() && Find<LoadLevelPanel>() == null, 10));
        }

        public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        // a control of a panel: the child the engine filled for its field
        public static UIButton Button(Component panel, string field)
        {
            // First throws when no such child exists, so the panel must already be open.
            return Object.FindObjectsOfType<UIButton>().First(b => b.name == field && b.transform.parent == panel.transform);
        }

        // a button of the HUD's list, as a player taps it
        public static void PressHud(HUDPanel.HudButtonType type)
        {
            Press(Object.FindObjectsOfType<HudButton>().First(b => b.GetHudButtonType() == type).GetComponent<UIButton>());
        }

        // a tap on an object of a scene (pinch layer), through the pinch camera
        public static void TapPinch(GameObject go)
        {
            Engine.Tap(PinchCamera.GetSingleton(false).GetComponent<Camera>().WorldToScreenPoint(go.transform.position));
        }

        // a settings asset of the build (CrSettings: the platform; GameSettings: cheats, the local bank), as the editor's build settings set it
        public static T BuildSettings<T>() where T : ScriptableObject
        {
            // Instance is a non-public static property read through reflection; renaming it breaks
            // this only at run time.
            return (T)typeof(T).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // the texture's name that a sprite shows, which the stand-in sprite keeps
        public static string Icon(SpriteBase sprite)
        {
            // This reads SpriteRoot's private field "texture" by name; a null texture throws here.
            return ((Texture)typeof(SpriteRoot).GetField("texture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sprite)).name;
        }

        public static void Press(UIButton button)
        {
            // A tap the button refuses fails the test here; one Step lets its handler's effects
            // show.
            Assert.True(button.Tap());
            Engine.Step();
        }
    }
}
