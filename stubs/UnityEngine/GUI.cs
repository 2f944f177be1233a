// Stands in for the Unity engine's immediate mode GUI. Instead of rendering, each draw
// is recorded in the current frame's list, in drawing order.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public Font font;
    }

    public class GUIContent
    {
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static readonly List<string> drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("texture " + image.name, position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("label \"" + text + "\"", position);
        }

        // True in the frame in which mouse button 0 is released inside the button;
        // the first button to take the click uses it up.
        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            Record("button " + style.normal.background.name, position);
            var mouseX = Input.mousePosition.x;
            var mouseY = Screen.height - Input.mousePosition.y;
            var clicked = Input.mouseButton0Released
                          && mouseX >= position.x && mouseX < position.x + position.width
                          && mouseY >= position.y && mouseY < position.y + position.height;
            if (clicked) Input.mouseButton0Released = false;
            return clicked;
        }

        private static void Record(string what, Rect position)
        {
            drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0},{2:0},{3:0},{4:0})",
                what, position.x, position.y, position.width, position.height));
        }
    }
}
