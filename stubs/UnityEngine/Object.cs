// Stand-in for Unity's object model: GameObjects with their components, and the messages
// (Awake, OnEnable, OnDisable) that the engine sends them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object counts as null.
    public static implicit operator bool(Object obj)
    {
        return !ReferenceEquals(obj, null) && !obj.destroyed;
    }

    public static bool operator ==(Object a, Object b)
    {
        return ReferenceEquals(a, b) || !a && !b;
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        return FindObjectsOfType<T>().FirstOrDefault();
    }

    public static void DestroyImmediate(GameObject gameObject)
    {
        gameObject.SetActive(false);
        GameObject.all.Remove(gameObject);
        gameObject.destroyed = true;
        // No OnDestroy is sent here, unlike Unity, which calls OnDestroy on the scripts of a
        // destroyed object that was active.
        gameObject.components.ForEach(c => c.destroyed = true);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class MonoBehaviour : Component
{
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject
    {
        return System.Activator.CreateInstance<T>();
    }
}

public class Sprite : Object
{
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();

    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        components.Add(component);
        // Awake is sent even when the object is inactive, unlike Unity, which delays Awake until
        // the object is first activated.
        Send(component, "Awake");
        if (activeSelf)
        {
            Send(component, "OnEnable");
        }
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public Component GetComponent(System.Type type)
    {
        return components.FirstOrDefault(type.IsInstanceOfType);
    }

    public void SetActive(bool value)
    {
        if (activeSelf != value)
        {
            activeSelf = value;
            SendMessage(value ? "OnEnable" : "OnDisable");
        }
    }

    /// <summary>
    /// Calls the named method, public or private, on each MonoBehaviour of this object that has it.
    /// </summary>
    public void SendMessage(string methodName)
    {
        components.ToList().ForEach(c => Send(c, methodName));
    }

    static void Send(Component component, string methodName)
    {
        MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
        method?.Invoke(component, null);
    }
}
