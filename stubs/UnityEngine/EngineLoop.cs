// Stand-in for UnityEngine (Unity can't run here): the frame loop that sends Unity's messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine;

public static class EngineLoop
{
    /// <summary>
    /// Each phase runs once per frame here, with FixedUpdate after Update; Unity runs FixedUpdate
    /// before Update, zero or more times per frame, and OnGUI once per GUI event.
    /// </summary>
    private static readonly string[] phases = { "Update", "FixedUpdate", "LateUpdate", "OnGUI" };
    private static readonly List<GameObject> registry = new List<GameObject>();
    private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal static readonly List<Object> pendingDestroys = new List<Object>();

    public static TextWriter Trace { get; set; }
    public static float Step { get; set; } = 1f / 60f;

    public static void RunFrame()
    {
        Time.Advance(Step);
        // An exception from any behaviour ends the frame's phases, and pending destroys still
        // finish; Unity logs the exception and goes on with the other scripts.
        try
        {
            foreach (string phase in phases)
            {
                RunPhase(phase);
            }
        }
        finally
        {
            FinishDestroys();
            Input.EndFrame();
        }
        if (Trace != null)
        {
            TraceLineRenderers();
        }
    }

    private static void RunPhase(string phase)
    {
        foreach (MonoBehaviour behaviour in Snapshot())
        {
            if (IsLive(behaviour) && !behaviour.started)
            {
                behaviour.started = true;
                SendMessage(behaviour, "Start");
            }
            if (IsLive(behaviour))
            {
                SendMessage(behaviour, phase);
            }
        }
    }

    public static void Reset()
    {
        foreach (GameObject go in registry.ToArray())
        {
            go.DestroyNow();
        }
        foreach (Object obj in pendingDestroys)
        {
            obj.DestroyNow();
        }
        pendingDestroys.Clear();
        registry.Clear();
        Resources.ClearCache();
        Time.Reset();
        Input.Reset();
        GL.Reset();
        Screen.SetResolution(1024, 768, false);
        Trace = null;
        RenderTexture.active = null;
        GUI.color = Color.white;
        GUI.rotation = 0f;
    }

    internal static void Register(GameObject go) => registry.Add(go);
    internal static void Unregister(GameObject go) => registry.Remove(go);

    internal static void SendMessage(Component component, string message)
    {
        if (component is not MonoBehaviour)
        {
            return;
        }
        MethodInfo method = FindMethod(component.GetType(), message);
        method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    private static MethodInfo FindMethod(Type type, string message)
    {
        if (methods.TryGetValue((type, message), out MethodInfo found))
        {
            return found;
        }
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            found = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
            if (found != null)
            {
                break;
            }
        }
        methods[(type, message)] = found;
        return found;
    }

    private static List<MonoBehaviour> Snapshot()
    {
        var list = new List<MonoBehaviour>();
        foreach (GameObject go in registry)
        {
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour behaviour)
                    {
                        list.Add(behaviour);
                    }
                }
            }
        }
        return list;
    }

    private static bool IsLive(Component c)
    {
        return !c.destroyed && c.gameObject != null && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
    }

    private static void FinishDestroys()
    {
        while (pendingDestroys.Count > 0)
        {
            Object[] batch = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object obj in batch)
            {
                obj.DestroyNow();
            }
        }
    }

    private static void TraceLineRenderers()
    {
        foreach (GameObject go in registry)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (Component c in go.components)
            {
                if (c is LineRenderer line && line.enabled)
                {
                    var text = new StringBuilder("LineRenderer " + go.name + " " + line.positionCount + " points:");
                    for (int i = 0; i < line.positionCount; i++)
                    {
                        text.Append(' ').Append(line.GetPosition(i));
                    }
                    Trace.WriteLine(text.ToString());
                }
            }
        }
    }
}
