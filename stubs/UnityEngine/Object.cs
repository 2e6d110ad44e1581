// Stand-in for the Unity engine: objects, components and the world of live GameObjects.
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    /// <summary>
    /// Takes effect at once here, unlike Unity, which destroys the object at the end of the frame.
    /// A destroyed component also stays in its GameObject's list here.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        GameObject.world.Remove(obj as GameObject);
    }

    public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
        GameObject.world.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();

    public static implicit operator bool(Object o) => o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
}

public class GameObject : Object
{
    internal static readonly List<GameObject> world = new();
    internal readonly List<Component> components = new();
    public string name, tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        world.Add(this);
        AddComponent<Transform>();
    }

    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public static GameObject Find(string name) => FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

    public Component AddComponent(Type componentType)
    {
        foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        {
            if (!components.Any(required.m_Type0.IsInstanceOfType)) AddComponent(required.m_Type0);
        }
        var component = (Component)Activator.CreateInstance(componentType);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    /// <summary>
    /// A method that no behaviour has is skipped silently here, whereas Unity by default logs an
    /// error when there is no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    public Vector3 position;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
}
