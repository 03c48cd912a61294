// Stand-in for the Unity engine's immediate-mode GUI and GUI elements: nothing is rendered. Each
// GUI call of a frame is recorded as a line for the host to print, and a button answers true when
// this frame's click falls inside it (the first such button takes the click).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold
    }

    public enum TextAnchor
    {
        MiddleCenter = 4
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyleState hover = new GUIStyleState();

        public int fontSize;

        public FontStyle fontStyle;

        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static Matrix4x4 matrix;

        internal static readonly List<string> drawn = new List<string>();

        internal static Vector2? click;

        /// <summary>What the last frame drew, a line a call.</summary>
        public static IReadOnlyList<string> Drawn => drawn;

        public static void DrawTexture(Rect position, Texture image) => Record("texture", position, null, image);

        public static void Label(Rect position, string text, GUIStyle style) => Record("label", position, text, style.normal.background);

        public static void Box(Rect position, string text) => Record("box", position, text, null);

        public static void Box(Rect position, string text, GUIStyle style) => Record("box", position, text, style.normal.background);

        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text, style.normal.background);

        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, null, image);

        private static bool Button(Rect position, string text, Texture image)
        {
            Record("button", position, text, image);
            if (click is Vector2 point && position.Contains(point))
            {
                click = null;
                return true;
            }

            return false;
        }

        private static void Record(string call, Rect position, string text, Texture image)
        {
            string line = call + " " + position + (text == null ? string.Empty : " \"" + text + "\"") + (image ? " " + image.name : string.Empty);
            drawn.Add(matrix.rotation == 0 ? line : line + " rotated " + matrix.rotation.ToString("0.#"));
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
            GUI.matrix = new Matrix4x4 { rotation = GUI.matrix.rotation + angle, pivot = pivotPoint };
    }

    public class GUIElement : Behaviour
    {
        public virtual bool HitTest(Vector2 screenPosition) => false;
    }

    /// <summary>A texture drawn at its pixel inset, in pixels from the screen's bottom-left.</summary>
    public class GUITexture : GUIElement
    {
        public Texture texture;

        public Rect pixelInset;

        public override bool HitTest(Vector2 screenPosition) => this.pixelInset.Contains(screenPosition);
    }

    public class GUIText : GUIElement
    {
        public string text = string.Empty;

        public Vector2 pixelOffset;
    }
}
