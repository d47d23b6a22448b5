// The scene table: for each scene the code loads (in build order), its root objects and the component classes each holds.
// Scene names and ids as Resources/Data/locations.xml gives them (LoaderScene 0, the map 15, hallway_N, room_N).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The list order is the build order. A scene's place in Table is the level index the engine
    /// loads it by.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// One root object: its name, the classes added to it in order, then Setup.
        /// </summary>
        public class Root
        {
            public string Name;
            public string[] Components;
            public Action<GameObject> Setup;   // the field values a scene file would hold
            /// <summary>
            /// Setup runs after all the components are added, so it can get them with GetComponent.
            /// </summary>
            public Root(string name, params string[] components) { Name = name; Components = components; }
        }

        // Index in this list = Application.loadedLevel. Classes are found by name, so one missing from the build is skipped with a warning.
        public static readonly List<(string Name, Action<string> Build)> Table = new List<(string, Action<string>)>
        {
            ("PreInit", Roots(new Root("PreInit", "Veltafen.PreInit"))),
            ("LoaderScene", Build(LoaderScene)),
            ("map_FirstFloor", Build(Map)),
            ("hallway_1", GameplayScenes.BuildHallway),
            ("hallway_2", GameplayScenes.BuildHallway),
            ("hallway_3", GameplayScenes.BuildHallway),
            ("hallway_5", GameplayScenes.BuildHallway),
            ("hallway_8", GameplayScenes.BuildHallway),
            ("room_4", GameplayScenes.BuildSearchRoom),
            ("room_6", GameplayScenes.BuildSearchRoom),
            ("room_7", GameplayScenes.BuildSearchRoom),
            ("room_9", GameplayScenes.BuildSearchRoom),
            ("room_12", GameplayScenes.BuildSearchRoom),
            ("room_13", GameplayScenes.BuildSearchRoom),
            ("room_14", GameplayScenes.BuildSearchRoom),
        };

        // the persistent managers: each keeps itself (DontDestroyOnLoad) and is found by the code with GetSingleton(false)
        static IEnumerable<Root> LoaderScene()
        {
            // The loader's sceneId is 0.
            yield return SceneManager(0);
            yield return new Root("GameController", "Veltafen.GameController", "PlayerStatsChangedHandler");
            yield return new Root("SoundManager", "AudioSource", "Veltafen.SoundManager");
            yield return new Root("MusicManager", "AudioSource", "Veltafen.MusicManager");
            // The data manager class is chosen from the network setting each time the scene is
            // built.
            yield return new Root("DataManager", Veltafen.GameSettings.EnableNetworkFeature ? "Veltafen.Data.ServerDataManager" : "Veltafen.Data.LocalDataManager");
            yield return new Root("NetworkSystem", "Veltafen.NetworkSystem");
            // Each root is named after its class, e.g. "MSManager" holds Veltafen.MSManager.
            foreach (var name in new[] { "GameModeController", "PushController", "MemoryManager", "ScreenShotController", "GameStateAgent",
                "InputManager", "GameStoreManager", "MSManager", "StockManager", "TimerController",
                "DailyBonusController", "HourBonusNotifier", "QuestTargetManager", "SideQuestCompletedController",
                "AchievmentRewardController", "FacebookController", "InventoryNotifier", "ActiveEnemiesPanel" })
                yield return new Root(name, "Veltafen." + name);
            // These classes are looked up without a namespace.
            yield return new Root("RotateManager", "RotateManager");
            yield return new Root("SystemButton", "SystemButton");   // the back key quits
            // where the enemies' and patients' icons stand on the plan, one spot for each hallway
            yield return new Root("EnemyManager", "Veltafen.EnemyManager") { Setup = go => PlanPaths(go, "Veltafen.EnemyManager", -550) };
            // Patients stand at y -250, enemies at -550. Both use the same x per hallway.
            yield return new Root("PatientManager", "Veltafen.PatientManager") { Setup = go => PlanPaths(go, "Veltafen.PatientManager", -250) };
            // the notifiers' buttons pulse (a LoopPulse on each btnAction); the bonus icons are panels brought in and out
            yield return new Root("BankBonusController", "Veltafen.BankBonusController") { Setup = go => AddAt(go, "Veltafen.BankBonusController", "bankBonusIcon", "UIPanel") };
            yield return new Root("DiscountController", "Veltafen.DiscountController")
            {
                Setup = go => { AddAt(go, "Veltafen.DiscountController", "discountIcon", "UIPanel"); AddAt(go, "Veltafen.DiscountController", "discountIcon.btnAction", "LoopPulse"); }
            };
            yield return new Root("FirstPurchaseBonusController", "Veltafen.FirstPurchaseBonusController")
            {
                Setup = go => { AddAt(go, "Veltafen.FirstPurchaseBonusController", "notifierIcon", "UIPanel"); AddAt(go, "Veltafen.FirstPurchaseBonusController", "notifierIcon.btnAction", "LoopPulse"); }
            };
            // Here only the pulse is added, on both icons' buttons.
            yield return new Root("HealthToolsNotifier", "Veltafen.HealthToolsNotifier")
            {
                Setup = go => { foreach (var icon in new[] { "healthIcon", "toolsIcon" }) AddAt(go, "Veltafen.HealthToolsNotifier", icon + ".btnAction", "LoopPulse"); }
            };
            yield return new Root("QuestDialogController", "Veltafen.QuestDialogController", "QuestCompletedHandler");
            yield return new Root("StatsManager", "StatsManager");
            // the active bonuses' list: it counts their time down (ActiveBonusManager.UpdateBonuses)
            yield return new Root("ActiveBonusPanel", "Veltafen.ActiveBonusPanel") { Setup = go => Set(go, "Veltafen.ActiveBonusPanel", "bonusViewPrefab", Resources.Load("Prefabs/ActiveBonusView")) };
            // the HUD comes up before the game (Game.InitGame fills it) and stays; its counters count up (NumberText)
            yield return new Root("HUDPanel", "Veltafen.HUDPanel", "RoomWillBeChangedHandler")
            {
                Setup = go =>
                {
                    // The four counters are reached through the HUD's playerInfo field.
                    foreach (var text in new[] { "playerHealth", "playerSilver", "playerGold", "playerExp" }) AddAt(go, "Veltafen.HUDPanel", "playerInfo." + text, "NumberText");
                    // the health timer's text on the HUD (health regenerates with it)
                    var timer = new GameObject("HealthTimer");
                    timer.transform.parent = go.transform;
                    // Without the HealthTimer class, the child stays empty and no warning is
                    // logged.
                    if (Engine.FindType("Veltafen.HealthTimer") is Type t) timer.AddComponent(t);
                }
            };
            // the running quests' list (the tutorial's quest icons are tapped there): its controller hears the quests, its items a plain prefab
            yield return new Root("QuestListPanel", "UIPanel", "Veltafen.QuestListPanel")
            {
                Setup = go =>
                {
                    // The handlers go on the object held in the panel's questListController field.
                    foreach (var handler in new[] { "QuestStartedHandler", "QuestCompletedHandler", "QuestAcceptedStateChangedHandler", "QuestResettedHandler" })
                        AddAt(go, "Veltafen.QuestListPanel", "questListController", handler);
                    // This is found by child name, not by field. With no child named
                    // questListController, Find returns null and .gameObject throws.
                    Set(go.transform.Find("questListController").gameObject, "Veltafen.StartedQuestListController", "listItemPrefab", Resources.Load("Prefabs/UI/QuestListItem"));
                }
            };
            // The cheats root exists only when the setting is on.
            if (Veltafen.GameSettings.EnableCheets) yield return new Root("Cheets", "Veltafen.Cheets");
        }

        // the main map: its id, the cameras (GUI and the pinch camera the markers are tapped through), input,
        // a marker on each search room the map opens, and a door to each hallway it links to (locations.xml)
        static IEnumerable<Root> Map()
        {
            // Camera is added by BuildRoots before Setup runs, so GetComponent finds it.
            yield return new Root("Main Camera", "Camera") { Setup = go => { go.tag = "MainCamera"; go.transform.position = new Vector3(0, 0, -1000); go.GetComponent<Camera>().orthographicSize = 384; } };
            yield return new Root("PinchCamera", "Camera", "PinchCamera") { Setup = go => { go.transform.position = new Vector3(0, 0, -500); go.GetComponent<Camera>().orthographicSize = 766; } };
            // The map's sceneId is 15, the id the hallways' exit markers lead to.
            yield return SceneManager(15);
            yield return new Root("PlanBackground", "PlanBackground");
            yield return new Root("InputManager", "Veltafen.InputManager");
            yield return new Root("PinchManager", "Veltafen.PinchManager");
            // the WP8 build's trial step: the first scene after the game is created (the store's trial known, Game's window state up)
            yield return new Root("TrialHandler", "Veltafen.TrialHandler");
            // Seven markers from x -900 to 900, 300 apart, at y 400.
            int[] rooms = { 4, 6, 7, 9, 12, 13, 14 };
            for (int i = 0; i < rooms.Length; i++)   // a row above the plan's middle, where patients' icons stand
                yield return PinchMarker("SearchRoomMarker" + rooms[i], "Veltafen.SearchRoomMarker", "locationId", rooms[i], new Vector3(-900 + i * 300, 400, 0));
            // x runs -800, -400, 0, 400, 800, the same spots PlanPaths uses for these hallways.
            int[] hallways = { 1, 2, 3, 5, 8 };
            for (int i = 0; i < hallways.Length; i++)   // a row between the rooms' markers and the patients' icons
                yield return PinchMarker("ExitMarker" + hallways[i], "Veltafen.ExitMarker", "exitToRoomId", hallways[i], new Vector3(-800 + i * 400, 100, 0));
        }

        // a marker tapped through the pinch camera: its collider on the pinch layer, the id it leads to
        static Root PinchMarker(string name, string type, string field, int id, Vector3 position) => new Root(name, "BoxCollider", "InputHandler", type)
        {
            Setup = go =>
            {
                go.layer = LayerMask.NameToLayer("Pinch");
                go.transform.position = position;
                // The BoxCollider comes from the component list, which is added before Setup.
                go.GetComponent<BoxCollider>().size = new Vector3(200, 200, 1);
                Set(go, type, field, id);
            }
        };

        /// <summary>
        /// One path per hallway, with one position: its exit marker's x and the given y. Both
        /// managers use the same path class. If that class is missing, CreateInstance throws.
        /// </summary>
        static void PlanPaths(GameObject go, string type, float y)
        {
            var pathType = Engine.FindType("Veltafen.EnemyPlanMovingPath");
            int[] hallways = { 1, 2, 3, 5, 8 };
            var paths = Array.CreateInstance(pathType, hallways.Length);
            for (int i = 0; i < hallways.Length; i++)
            {
                var path = Activator.CreateInstance(pathType);
                // Only public fields are found here.
                pathType.GetField("roomId").SetValue(path, hallways[i]);
                pathType.GetField("positions").SetValue(path, new[] { new Vector3(-800 + i * 400, y, 0) });
                paths.SetValue(path, i);
            }
            Set(go, type, "planMovingPaths", paths);
        }

        static Root SceneManager(int id) => new Root("SceneManager", "SceneManager") { Setup = go => Set(go, "SceneManager", "sceneId", id) };

        // Hands the table to the engine: scene names in build order and the builder.
        public static void Install()
        {
            // Cleared first, so calling Install again does not duplicate the names.
            Engine.SceneNames.Clear();
            Engine.SceneNames.AddRange(Table.Select(s => s.Name));
            // An unknown name yields the default tuple with a null Build, so it builds nothing.
            Engine.SceneBuilder = scene => Table.FirstOrDefault(s => s.Name == scene).Build?.Invoke(scene);
        }

        /// <summary>
        /// Roots reuses the same Root objects on every load.
        /// </summary>
        static Action<string> Roots(params Root[] roots) => scene => BuildRoots(scene, roots);
        /// <summary>
        /// The list is made on each load, so settings read in it are read anew.
        /// </summary>
        static Action<string> Build(Func<IEnumerable<Root>> roots) => scene => BuildRoots(scene, roots());

        static void BuildRoots(string scene, IEnumerable<Root> roots)
        {
            foreach (var root in roots)
            {
                // Each root gets its object even if none of its classes are found.
                var go = new GameObject(root.Name);
                foreach (var name in root.Components)
                {
                    var type = Engine.FindType(name);
                    if (type == null) Debug.LogWarning("[Host] scene " + scene + ": no class " + name + " in the build");
                    else if (!go.GetComponent(type)) go.AddComponent(type);
                }
                root.Setup?.Invoke(go);
            }
        }

        // a component on the object that a serialized field holds, found by its field path from a component of the root ("a.b")
        static void AddAt(GameObject go, string type, string path, string component)
        {
            // Any missing class, component or field along the path makes this do nothing, without
            // a warning.
            var t = Engine.FindType(type);
            object target = t == null ? null : go.GetComponent(t);
            // "discountIcon.btnAction" reads the component's discountIcon field, then that value's
            // btnAction field. The last value must be a Component.
            foreach (var field in path.Split('.'))
                target = target?.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(target);
            var add = Engine.FindType(component);
            if (target is Component c && add != null && !c.GetComponent(add)) c.gameObject.AddComponent(add);
        }

        static void Set(GameObject go, string type, string field, object value)
        {
            var t = Engine.FindType(type);
            var c = t == null ? null : go.GetComponent(t);
            // If the class or component is missing, nothing is set. A missing field name throws.
            if (c) t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
        }
    }
}
