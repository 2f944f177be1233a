// Stands in for the Unity engine: its objects and assets. No art or sound ships,
// so every asset is a blank placeholder named by its path.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class MonoBehaviour : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public enum FilterMode
    {
        Trilinear,
    }

    public enum KeyCode
    {
        Q,
    }

    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode;
    }

    public class Texture2D : Texture
    {
        private Color _color;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // The texture remembers the colour it was filled with, and is named by it.
        public void SetPixel(int x, int y, Color color)
        {
            _color = color;
        }

        public void Apply()
        {
            name = string.Format(CultureInfo.InvariantCulture, "color({0},{1},{2},{3})", _color.r, _color.g, _color.b, _color.a);
        }
    }

    public static class Resources
    {
        private const int TextureSize = 128;

        // Textures load as Texture2D, as Unity does for images.
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (typeof(Texture).IsAssignableFrom(typeof(T)))
                asset = new Texture2D(TextureSize, TextureSize);
            else
                asset = (Object)Activator.CreateInstance(typeof(T));
            asset.name = path;
            return (T)asset;
        }
    }

    // The stand-in for the sound device: a clip that starts is printed.
    public class AudioSource : Object
    {
        public AudioClip clip;
        public float pitch = 1f;

        public void Play()
        {
            Console.WriteLine("play " + clip.name);
        }

        public void Stop()
        {
        }
    }
}
