// Shared by the SDK stand-ins: a native SDK answers on a later frame, so their callbacks run here at the next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkCallbacks : MonoBehaviour
{
    static SdkCallbacks runner;
    static readonly List<Action> queue = new List<Action>();

    public static void Later(Action callback)
    {
        if (!runner)
        {
            queue.Clear(); // answers still pending belonged to a world that is gone
            var go = new GameObject("SdkCallbacks");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<SdkCallbacks>();
        }
        queue.Add(callback);
    }

    void Update()
    {
        var due = queue.ToArray();
        queue.Clear();
        foreach (var callback in due) callback();
    }
}
