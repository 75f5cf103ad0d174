// Stand-in for UnityEngine (Unity can't run here): input, screen and time, driven by the host (example/ or the tests).
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition = default)
    {
        this.fingerId = fingerId;
        this.position = position;
        this.phase = phase;
        this.deltaPosition = deltaPosition;
    }

    public int fingerId { get; }
    public Vector2 position { get; }
    public Vector2 deltaPosition { get; }
    public TouchPhase phase { get; }
}

public static class Input
{
    private static readonly HashSet<string> held = new HashSet<string>();
    private static readonly HashSet<string> down = new HashSet<string>();
    private static readonly HashSet<string> up = new HashSet<string>();

    public static Vector3 mousePosition { get; private set; }
    public static Touch[] touches { get; private set; } = new Touch[0];
    public static string inputString { get; private set; } = "";

    /// <summary>
    /// An unknown button name just gives false in this stub, whereas Unity throws an
    /// ArgumentException for a button that is not set up in its input settings.
    /// </summary>
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

    public static void SetMousePosition(Vector3 position)
    {
        mousePosition = position;
    }

    public static void SetButton(string buttonName, bool held)
    {
        if (held && Input.held.Add(buttonName))
        {
            down.Add(buttonName);
        }
        else if (!held && Input.held.Remove(buttonName))
        {
            up.Add(buttonName);
        }
    }

    public static void SetTouches(params Touch[] touches)
    {
        Input.touches = touches ?? new Touch[0];
    }

    public static void SetInputString(string text)
    {
        inputString = text ?? "";
    }

    internal static void EndFrame()
    {
        down.Clear();
        up.Clear();
        inputString = "";
    }

    internal static void Reset()
    {
        EndFrame();
        held.Clear();
        mousePosition = Vector3.zero;
        touches = new Touch[0];
    }
}

public static class Screen
{
    public static int width { get; private set; } = 1024;
    public static int height { get; private set; } = 768;

    /// <summary>
    /// The fullscreen flag is ignored and the size changes at once, whereas Unity applies a new
    /// resolution only after the current frame.
    /// </summary>
    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public static class Time
{
    public static float time { get; private set; }
    public static float deltaTime { get; private set; }
    public static float realtimeSinceStartup { get; private set; }

    internal static void Advance(float step)
    {
        time += step;
        realtimeSinceStartup += step;
        deltaTime = step;
    }

    internal static void Reset()
    {
        time = 0f;
        realtimeSinceStartup = 0f;
        deltaTime = 0f;
    }
}
