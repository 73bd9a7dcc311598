// Stand-in for Unity's player loop and the input, time, screen, GUI and application calls it
// answers. The host builds a scene's objects, sets the input of a frame here and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static TouchScreenKeyboard keyboard;
        public static KeyCode? keyUp;
        public static string guiPress;
        public static string guiText;
        public static bool quit;
        internal static bool mouseDown, mouseUp;
        internal static Vector3 mousePosition;
        internal static GameObject pointed;
        static List<Stack<IEnumerator>> routines = new List<Stack<IEnumerator>>();
        static float time;

        // Presses the pointer on target (null: on no object), drags it dx pixels and releases it.
        public static void Pointer(GameObject target, float dx)
        {
            pointed = target;
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
            mouseDown = true;
            Frame();
            mousePosition.x += dx;
            mouseUp = true;
            Frame();
            pointed = null;
        }

        // Runs frames until every coroutine has ended and at least one second has passed.
        public static void Run()
        {
            float end = time + 1f;
            while (time < end || routines.Count > 0)
            {
                Frame();
                if (routines.Count > 0) { Thread.Sleep(5); }
            }
        }

        public static void Frame()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.started && go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
                }
            }
            if (mouseUp && pointed != null) { foreach (Component c in pointed.components.ToArray()) Call(c, "OnMouseUp"); }
            Each("Update");
            foreach (Stack<IEnumerator> r in routines.ToArray()) { if (Step(r)) routines.Remove(r); }
            Each("OnGUI");
            time += Time.deltaTime;
            mouseDown = mouseUp = false;
            keyUp = null;
            guiPress = guiText = null;
        }

        static void Each(string method)
        {
            foreach (GameObject go in objects.ToArray()) { foreach (Component c in go.components.ToArray()) Call(c, method); }
        }

        // Script methods are found by name, private ones too; an exception is logged, as Unity does.
        static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || !c.gameObject.activeInHierarchy) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> r = new Stack<IEnumerator>();
            r.Push(routine);
            if (!Step(r)) routines.Add(r);
        }

        // Resumes a coroutine; a WWW waits until its response is in, null a frame, and an
        // IEnumerator runs nested. True when it has ended.
        static bool Step(Stack<IEnumerator> r)
        {
            while (r.Count > 0)
            {
                WWW www = r.Peek().Current as WWW;
                if (www != null && !www.isDone) return false;
                bool more;
                try { more = r.Peek().MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine(e); return true; }
                if (!more) { r.Pop(); continue; }
                if (r.Peek().Current is IEnumerator) { r.Push((IEnumerator)r.Peek().Current); continue; }
                return false;
            }
            return true;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }

        /// <summary>
        /// The button argument is ignored, so every button index reports the one pointer the host
        /// presses; Unity reports each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return Engine.mouseDown; }

        public static bool GetMouseButtonUp(int button) { return Engine.mouseUp; }

        public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
    }

    /// <summary>
    /// Each frame advances a fixed 1/30 second here, where Unity measures the real time of each
    /// frame.
    /// </summary>
    public static class Time { public const float deltaTime = 1f / 30; }

    public static class Screen
    {
        public const int width = 480;
        public const int height = 800;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the level name; Unity would load that scene and replace the current objects.
        /// </summary>
        public static void LoadLevel(string name) { Console.WriteLine("LoadLevel " + name); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    // An orthographic camera of size 5 over the whole screen.
    public class Camera
    {
        public static Camera main = new Camera();

        public Vector3 ViewportToWorldPoint(Vector3 p) { return new Vector3((p.x - 0.5f) * 10 * Screen.width / Screen.height, (p.y - 0.5f) * 10); }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height)); }
    }

    /// <summary>
    /// OverlapPoint ignores the point it is given and answers from the object the host pressed,
    /// where Unity tests the point against the 2D colliders in the scene.
    /// </summary>
    public static class Physics2D
    {
        // The collider of the object under the pointer, or null.
        public static Collider2D OverlapPoint(Vector3 point) { return Engine.pointed == null ? null : Engine.pointed.GetComponent<Collider2D>(); }
    }

    public enum TextAnchor { LowerCenter }

    public class GUIStyle { public TextAnchor alignment; }

    public class GUISkin { public GUIStyle label = new GUIStyle(); }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// True only for the label set by the host's gui command, once per frame; Unity answers a
        /// click on the drawn button.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            if (position.width <= 0 || position.height <= 0 || Engine.guiPress != text) return false;
            Engine.guiPress = null;
            return true;
        }

        public static string TextField(Rect position, string text)
        {
            return position.width > 0 && position.height > 0 && Engine.guiText != null ? Engine.guiText : text;
        }

        public static void DrawTexture(Rect position, Texture2D image) { }
    }

    public class TouchScreenKeyboard
    {
        public string text;
        public bool done;
        public bool active;

        public static TouchScreenKeyboard Open(string text)
        {
            Engine.keyboard = new TouchScreenKeyboard { text = text, active = true };
            return Engine.keyboard;
        }
    }
}
