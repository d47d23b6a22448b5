// The hallway and search room scenes (locations.xml: hallway_N, room_N): their root objects as the search needs them,
// built by class name (a class missing from the build is skipped with a warning, as in Scenes.Build) with the fields a scene file would set.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class GameplayScenes
    {
        // a hallway: its doors to its rooms (locations.xml links) and its way back to the map (15);
        // MS001's clues: the symbol in hallway 2, the ampoule in hallway 8, the note in hallway 1 (each shows only at its stage)
        public static void BuildHallway(string scene)
        {
            // The id is the number after the first underscore ("hallway_8" gives 8). A name
            // without a number there throws a FormatException.
            int id = int.Parse(scene.Substring(scene.IndexOf('_') + 1));
            BuildCommon(id);
            var links = Links(id);
            // links[0] gets no door here. The rest stand 600 apart from x = -300: the first at
            // -300, the second at 300, the third at 900.
            for (int i = 1; i < links.Count; i++)
                Marker("SearchRoomMarker" + links[i], "Veltafen.SearchRoomMarker", "locationId", links[i], new Vector3(-900 + i * 600, 0, 0));
            // The way back to the map (15) is always built, below the doors.
            Marker("ExitMarker15", "Veltafen.ExitMarker", "exitToRoomId", 15, new Vector3(0, -500, 0));
            // Only hallways 2, 8 and 1 get a clue object. Every other hallway ends here.
            string clue = id == 2 ? "MS001_Symbol" : id == 8 ? "MS001_Ampul" : id == 1 ? "MS001_Note" : null;
            if (clue == null) return;
            var go = Box(clue, new Vector3(600, 400, 0), new Vector3(150, 150, 1));
            Add(go, "UnityEngine.Renderer");
            Add(go, "Veltafen." + clue);
        }

        // a search room: twelve objects (SO0001-SO0012) in one group, the list, the timer, the tool buttons, the miss collider, the way out
        public static void BuildSearchRoom(string scene)
        {
            int id = int.Parse(scene.Substring(scene.IndexOf('_') + 1));
            BuildCommon(id);
            // the miss collider first: its tap handler runs before the objects' (a taken object flies off at once)
            Add(Box("ObjectMissCollider", new Vector3(0, 0, 50), new Vector3(2048, 1536, 1)), "Veltafen.ObjectMissCollider");

            // If the SearchGroup class is missing, group is null. Then no objects are built, and
            // the manager's searchGroups is set to null.
            var groupGo = new GameObject("SearchGroup");
            var group = Add(groupGo, "Veltafen.SearchGroup");
            Type soType = Engine.FindType("Veltafen.SearchableObject");
            if (group != null && soType != null)
            {
                // The array is typed by the found class, so the field of that element type accepts
                // it.
                var objects = Array.CreateInstance(soType, 12);
                for (int i = 0; i < 12; i++)
                {
                    // The ids run from "SO0001" to "SO0012".
                    string elementId = "SO" + (i + 1).ToString("0000");
                    // A grid of 4 columns and 3 rows: x is -750, -250, 250 or 750, and y is 450, 0
                    // or -450. For example, i = 5 lands at column 1, row 1, which is (-250, 0).
                    objects.SetValue(SearchableObject(elementId, elementId, new Vector3(-750 + (i % 4) * 500, 450 - (i / 4) * 450, 0), groupGo), i);
                }
                Set(group, "searchableObjects", objects);
            }
            Set(Add(new GameObject("SearchManager"), "Veltafen.SearchManager"), "searchGroups", One(group));

            var list = Add(new GameObject("SearchableList"), "Veltafen.SearchableList");
            Type slotType = Engine.FindType("Veltafen.SearchableTextSlot");
            if (list != null && slotType != null)
            {
                // At z -10 the list stands in front of the room's objects, which sit at z 0.
                list.transform.position = new Vector3(0, -340, -10);
                // Four slots at local x -300, -100, 100 and 300.
                var slots = Array.CreateInstance(slotType, 4);
                for (int i = 0; i < 4; i++)
                {
                    // Slots are plain instances, not components, so they are created rather than
                    // added.
                    var slot = Activator.CreateInstance(slotType);
                    Set(slot, "localPosition", new Vector3(-300 + i * 200, 0, 0));
                    slots.SetValue(slot, i);
                }
                Set(list, "slots", slots);
            }

            // Only room 9 also gets the tutorial's group.
            if (id == 9) BuildTutorialGroup();

            Add(new GameObject("SearchTimer"), "Veltafen.SearchTimer");
            // the tool buttons, pause, the way out (it asks first) and the screenshot
            foreach (var tool in new[] { "Veltafen.MagnifierToolButton", "Veltafen.DynamiteToolButton", "Veltafen.ClockToolButton", "Veltafen.CloverToolButton",
                "Veltafen.SearchPauseButton", "Veltafen.ExitSearchRoomButton", "Veltafen.ScreenshotButton" })
            {
                // Each button's object is named after its class without the namespace, e.g.
                // "MagnifierToolButton".
                var button = new GameObject(tool.Substring(tool.IndexOf('.') + 1));
                // UIButton goes on before the tool's own class.
                Add(button, "UIButton");
                Add(button, tool);
            }

            // The way out leads to the room's hallway, its first link.
            int exitTo = LinkedHallway(id);
            Marker("ExitMarker" + exitTo, "Veltafen.ExitMarker", "exitToRoomId", exitTo, new Vector3(900, -650, 0));
        }

        // the tutorial's room (9): the group its first search (step ms_103) plays, four objects that the tutorial activates by their number
        static void BuildTutorialGroup()
        {
            var groupGo = new GameObject("TutorialSearchGroup");
            var group = Add(groupGo, "Veltafen.SearchGroup");
            Add(groupGo, "TutorialSearchGroup");
            Type soType = Engine.FindType("Veltafen.SearchableObject");
            if (soType == null) { Debug.LogWarning("[Host] no class Veltafen.SearchableObject in the build"); return; }
            var objects = Array.CreateInstance(soType, 4);
            var positions = new[] { new Vector3(-850, -225, 0), new Vector3(-475, 225, 0), new Vector3(475, 225, 0), new Vector3(0, -225, 0) };
            for (int i = 0; i < 4; i++)
            {
                // The objects are named TutorialObject0 to TutorialObject3, but their element ids
                // are SO0001 to SO0004, the same as the room's first four.
                var c = SearchableObject("TutorialObject" + i, "SO" + (i + 1).ToString("0000"), positions[i], groupGo);
                // The objectId runs 0 to 3, in the order of positions.
                Set(Add(c.gameObject, "TutorialSearchObject"), "objectId", i);
                objects.SetValue(c, i);
            }
            Set(group, "searchableObjects", objects);
        }

        // an object of a search group: tapped through the pinch camera, shown, the element it stands for
        static Component SearchableObject(string name, string elementId, Vector3 position, GameObject group)
        {
            var so = Box(name, position, new Vector3(120, 120, 1));
            // Parented to the group's object, so each object belongs to its group.
            so.transform.parent = group.transform;
            Add(so, "InputHandler");
            Add(so, "UnityEngine.Renderer");
            var c = Add(so, "Veltafen.SearchableObject");
            Set(c, "elementId", elementId);
            return c;
        }

        // cameras (the GUI camera and the room's pinch camera, as PinchManager sets it), the scene's id, input
        static void BuildCommon(int id)
        {
            // The GUI camera sits at z -1000 with a half-height of 384. BuildCommon gives the same
            // values as Scenes.Map.
            var main = new GameObject("Main Camera") { tag = "MainCamera" };
            main.transform.position = new Vector3(0, 0, -1000);
            main.AddComponent<Camera>().orthographicSize = 384;

            var pinch = new GameObject("PinchCamera");
            pinch.transform.position = new Vector3(0, 0, -500);
            // The pinch camera at z -500 has a half-height of 766, about twice the GUI camera's.
            pinch.AddComponent<Camera>().orthographicSize = 766;
            Add(pinch, "PinchCamera");

            Set(Add(new GameObject("SceneManager"), "SceneManager"), "sceneId", id);
            Add(new GameObject("InputManager"), "Veltafen.InputManager");
            Add(new GameObject("PinchManager"), "Veltafen.PinchManager");
        }

        // the room's first link is its hallway (locations.xml)
        static int LinkedHallway(int roomId) => Links(roomId)[0];

        /// <summary>
        /// The links come from the game's location data by reflection. If the class, the location
        /// or a method is missing, the call throws.
        /// </summary>
        static System.Collections.Generic.List<int> Links(int id)
        {
            var res = Engine.FindType("Veltafen.DataResources.Res");
            object manager = res.GetMethod("GetLocationManager").Invoke(null, null);
            object location = manager.GetType().GetMethod("GetLocation").Invoke(manager, new object[] { id });
            return (System.Collections.Generic.List<int>)location.GetType().GetMethod("GetLinkedLocations").Invoke(location, null);
        }

        static void Marker(string name, string type, string field, int value, Vector3 position)
        {
            var go = Box(name, position, new Vector3(200, 200, 1));
            Add(go, "InputHandler");
            Set(Add(go, type), field, value);
        }

        // an object on the pinch layer with a box collider, so that a tap through the pinch camera finds it
        static GameObject Box(string name, Vector3 position, Vector3 size)
        {
            var go = new GameObject(name);
            go.layer = LayerMask.NameToLayer("Pinch");
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        /// <summary>
        /// Reuses a component of that type already on the object, so a second Add does not
        /// duplicate it. It returns null when the class is missing, and Set skips a null target.
        /// </summary>
        static Component Add(GameObject go, string type)
        {
            var t = Engine.FindType(type);
            if (t == null) { Debug.LogWarning("[Host] no class " + type + " in the build"); return null; }
            return go.GetComponent(t) ?? go.AddComponent(t);
        }

        static Array One(Component c)
        {
            if (c == null) return null;
            // The array's element type is c's runtime type.
            var a = System.Array.CreateInstance(c.GetType(), 1);
            a.SetValue(c, 0);
            return a;
        }

        static void Set(object target, string field, object value)
        {
            if (target == null) return;
            // Private fields are found too, so serialized private fields can be set. The field
            // must exist on the target's runtime type.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
