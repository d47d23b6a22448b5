// The scene table: for each scene the code loads (in build order), its root objects and the component classes each holds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public class Root
        {
            public string Name;
            public string[] Components;
            public Root(string name, params string[] components) { Name = name; Components = components; }
        }

        // Index in this list = Application.loadedLevel. Classes are found by name, so one not yet in the build is skipped with a warning.
        public static readonly List<(string Name, Root[] Roots)> Table = new List<(string, Root[])>
        {
            ("PreInit", new[] { new Root("PreInit", "Veltafen.PreInit") }),
            ("LoaderScene", new[] { new Root("GameController", "Veltafen.GameController") }),
        };

        // Hands the table to the engine: scene names in build order and the builder.
        public static void Install()
        {
            Engine.SceneNames.Clear();
            Engine.SceneNames.AddRange(Table.Select(s => s.Name));
            Engine.SceneBuilder = Build;
        }

        public static void Build(string scene)
        {
            foreach (var root in Table.FirstOrDefault(s => s.Name == scene).Roots ?? new Root[0])
            {
                var go = new GameObject(root.Name);
                foreach (var name in root.Components)
                {
                    var type = Engine.FindType(name);
                    if (type == null) Debug.LogWarning("[Host] scene " + scene + ": no class " + name + " in the build");
                    else go.AddComponent(type);
                }
            }
        }
    }
}
