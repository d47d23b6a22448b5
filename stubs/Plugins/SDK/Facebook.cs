// Stand-in for the Facebook SDK: Init answers on the next frame; a login is refused (error, never logged in); a feed post is refused with an error.
using System.Collections.Generic;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isGameShown);
    public delegate void FacebookDelegate(FBResult result);

    public class FBResult
    {
        public FBResult(string text, string error) { Text = text; Error = error; }
        public string Text { get; }
        public string Error { get; }
    }

    public static class FB
    {
        public static bool IsLoggedIn => false;

        /// <summary>
        /// onHideUnity never runs here, though the SDK calls it when its dialogs hide or show the
        /// game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse) =>
            SdkCallbacks.Later(() => onInitComplete?.Invoke());

        public static void Login(string scope, FacebookDelegate callback) => Refuse(callback, "Login refused: no Facebook sign-in here");

        public static void Logout() { }

        public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
            string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback) =>
            Refuse(callback, "Feed refused: not logged in");

        static void Refuse(FacebookDelegate callback, string error) => SdkCallbacks.Later(() => callback?.Invoke(new FBResult("", error)));
    }
}

// src only imports this namespace; an internal type makes it exist for the importing assembly.
namespace Facebook.MiniJSON { internal static class Json { } }
