// Stand-in for the Unity engine, not the engine itself: only the members that GFSiteLock calls.
// Values stay in plain fields and nothing is drawn; every object's transform is a RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> created = new List<Object>();
        public string name;

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Gives every component ever added, in the order they were added, across all tests,
            // because nothing is ever removed from the list; GameObjects themselves are never put
            // in it. Unity returns only loaded, active objects.
            return created.OfType<T>().ToArray();
        }

        // Nothing loads scenes here, so every object already stays.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            created.Add(component);
            // As the engine does before the first frame, a component that has Start is sent it.
            typeof(T).GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children
                .Select(child => child.gameObject.GetComponentInChildren<T>())
                .FirstOrDefault(found => found != null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored, since the stub has no positions to keep.
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum TextAnchor
    {
        MiddleCenter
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
        // The page's address, set by whoever plays the WebGL player's part.
        public static string absoluteURL = "";

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }

    public class Graphic : MonoBehaviour
    {
        public Color color;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text;
        public TextAnchor alignment;
        public int fontSize;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action listener)
            {
                listeners += listener;
            }

            public void Invoke()
            {
                listeners?.Invoke();
            }
        }
    }

    public static class DefaultControls
    {
        public struct Resources
        {
        }

        public static GameObject CreateButton(Resources resources)
        {
            GameObject button = new GameObject("Button");
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            // The label's text stays null here, while Unity's CreateButton puts "Button" on it.
            CreateText(resources).transform.SetParent(button.transform, false);
            return button;
        }

        public static GameObject CreateText(Resources resources)
        {
            GameObject text = new GameObject("Text");
            text.AddComponent<Text>();
            return text;
        }
    }
}
