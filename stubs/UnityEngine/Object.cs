// Stand-in for Unity's objects: Object, GameObject, Component, Transform, MonoBehaviour and the
// components the scripts use. Only the members that src/, UniWebView and the host call.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes only a GameObject and removes it at once; Unity also destroys components and
        /// delays destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            Engine.objects.Remove(go);
        }

        /// <summary>
        /// Empty: no scene is ever unloaded here, while Unity keeps the object through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public Transform transform;
        internal System.Collections.Generic.List<Component> components = new System.Collections.Generic.List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) { if (c is T) return (T)c; }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;

        public Transform FindChild(string name)
        {
            foreach (GameObject go in Engine.objects) { if (go.transform.parent == this && go.name == name) return go.transform; }
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class SerializeFieldAttribute : Attribute { }

    public class TextMesh : Component { public string text; }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
    }

    public class Collider2D : Component { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// Prints the clip name instead of playing sound.
        /// </summary>
        public void Play() { Console.WriteLine("Play " + clip.name); }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
