using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Game.Tests
{
    // Runs a test body in a fresh load context of the game, the engine stand-in and the host, so that the game's
    // statics start anew each time, as they do when Unity reloads its domain on play.
    public static class Isolated
    {
        /// <summary>
        /// Only these assemblies are loaded anew. Every other name falls back to the default
        /// context, so xUnit and the base library types (string, int, Type) are shared across
        /// contexts. Game.Tests is on the list so that the test body binds to the fresh game types.
        /// </summary>
        static readonly string[] Fresh = { "Assembly-CSharp", "UnityEngine", "Plugins", "Host", "Game.Tests" };

        class GameContext : AssemblyLoadContext
        {
            /// <summary>
            /// The context is collectible, so Unload can release it.
            /// </summary>
            public GameContext() : base("game", true) { }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                // Returning null hands the load to the default context. That also happens for a
                // listed name with no dll beside the tests.
                return Array.IndexOf(Fresh, name.Name) >= 0 && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        // Calls the static method `body` of `type`, loaded anew, with the given arguments (strings, numbers: values that cross contexts).
        public static void Run(Type type, string body, params object[] args)
        {
            var context = new GameContext();
            try
            {
                // The Type passed in belongs to the default context. It is found again by name in
                // the new one, where its statics are separate.
                Type fresh = context.LoadFromAssemblyName(type.Assembly.GetName()).GetType(type.FullName);
                fresh.GetMethod(body, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the body's own exception with its stack, not the reflection wrapper, so
                // the assertion failure is what gets reported.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                // Unload only begins the release. The context is collected once nothing still
                // refers to it.
                context.Unload();
            }
        }

        // A new empty persistent data folder.
        public static string NewDataPath()
        {
            // The "N" format gives 32 hex digits without dashes, so the name is unique and
            // path-safe.
            string path = Path.Combine(Path.GetTempPath(), "veltafen-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
