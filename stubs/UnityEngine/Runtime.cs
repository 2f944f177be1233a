// Stands in for the Unity engine: screen, clock, application and input, set by the player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        // Seconds since the start, advanced by the player frame by frame.
        public static float time;
    }

    public static class Application
    {
        public static bool runInBackground;
        public static string persistentDataPath = Directory.GetCurrentDirectory();
        public static bool isQuitting;

        public static void Quit()
        {
            isQuitting = true;
            Console.WriteLine("quit");
        }
    }

    public static class Input
    {
        // Bottom-left origin screen coordinates, as in Unity.
        public static Vector3 mousePosition;
        public static bool mouseButton0;
        // True in the frame in which mouse button 0 is released.
        public static bool mouseButton0Released;
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseButton0;
        }

        public static bool GetKey(KeyCode key)
        {
            return heldKeys.Contains(key);
        }
    }
}
