// Stand-in for the Unity engine, which no registry serves: only the members that the editor's
// scripts and the scene program (example/) call, doing what the scripts rely on from Unity
// (shared/DESIGN.md). It draws nothing: the scene program prints what the screen would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy of the object and of its components, with their field values, each array copied too
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                foreach (FieldInfo field in clone.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (field.GetValue(clone) is Array array)
                    {
                        field.SetValue(clone, array.Clone());
                    }
                }
                copy.Add(clone);
            }
            return copy;
        }

        /// <summary>
        /// Removes at once, and only a GameObject; Unity destroys at the frame's end and destroys
        /// components too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.scene.Remove(obj as GameObject);
        }

        // The components of type of the active objects in the scene, newest first, in an array of that type
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Enumerable.Reverse(GameObject.scene).Where(go => go.activeSelf)
                .SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene, oldest first
        public static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        public Transform transform = new Transform();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            scene.Add(this);
        }

        public GameObject gameObject => this;

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Add(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
        }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Calls the method on every script of the object; one that gives an IEnumerator runs as a coroutine
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                // A method that no script has is skipped silently; Unity logs an error by default.
                Call(component, methodName);
            }
        }

        private static void Call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            if (method?.Invoke(component, null) is IEnumerator routine)
            {
                ((MonoBehaviour)component).StartCoroutine(routine);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine to its end; a yielded IEnumerator runs to its end before the routine goes on
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity resumes the routine on later frames; here nothing yielded waits.
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator inner)
                {
                    StartCoroutine(inner);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        /// <summary>
        /// This is the same as position; in Unity it is relative to the parent.
        /// </summary>
        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        // The newest active collider whose box, scaled by its transform, holds the point
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject go in Enumerable.Reverse(GameObject.scene))
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                Transform t = go.transform;
                // The direction and the rotation are ignored; Unity casts along the direction.
                if (go.activeSelf && box != null
                    && Math.Abs(origin.x - t.position.x) * 2 <= box.size.x * t.localScale.x
                    && Math.Abs(origin.y - t.position.y) * 2 <= box.size.y * t.localScale.y)
                {
                    return new RaycastHit2D { collider = box };
                }
            }
            return new RaycastHit2D();
        }
    }

    // An orthographic camera
    public class Camera : Component
    {
        public static Camera main;
        public float orthographicSize;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unit, transform.position.y + (position.y - Screen.height / 2f) * unit, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3((position.x - transform.position.x) / unit + Screen.width / 2f, (position.y - transform.position.y) / unit + Screen.height / 2f, position.z);
        }
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    // The mouse: the scene program sets the button pressed in this frame (-1: none) and where
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int buttonDown = -1;

        public static bool GetMouseButtonDown(int button)
        {
            return button == buttonDown;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public static Vector2 zero => new Vector2(0, 0);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // The folder Assets that the build copies beside the program
        public static readonly string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        // The file under Assets/Resources whose name, less its extension, is the path; null when there is none
        public static T Load<T>(string path) where T : Object
        {
            // Only text assets: for any other T the cast gives null, where Unity loads that type.
            return Directory.GetFiles(Path.Combine(Application.dataPath, "Resources"), path + ".*")
                .Select(file => new TextAsset(File.ReadAllText(file))).FirstOrDefault() as T;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // Sends the form as a POST at once, and is done when made; error is the answer's status when it is no success, else null
    public class WWW
    {
        public string text;
        public string error;

        public WWW(string url, WWWForm form)
        {
            HttpResponseMessage answer = UnityWebRequest.Post(url, form);
            text = answer.Content.ReadAsStringAsync().Result;
            error = answer.IsSuccessStatusCode ? null : (int)answer.StatusCode + " " + answer.ReasonPhrase;
        }
    }
}

namespace UnityEngine.Networking
{
    public static class UnityWebRequest
    {
        private static readonly HttpClient client = new HttpClient();

        // The answer to the form, sent url-encoded
        internal static HttpResponseMessage Post(string uri, WWWForm formData)
        {
            return client.PostAsync(uri, new FormUrlEncodedContent(formData.fields)).Result;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }
}
