// Stand-in for the Unity engine's input: the host sets the touches, the tilt and the key of each
// frame; the scripts read them as they would read a phone's.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;

        /// <summary>In pixels from the screen's bottom-left.</summary>
        public Vector2 position;

        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static Vector3 acceleration;

        internal static KeyCode? key;

        public static bool GetKey(KeyCode code) => key == code;

        public static bool GetKeyDown(KeyCode code) => key == code;
    }
}
