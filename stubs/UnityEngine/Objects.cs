// Stand-in for UnityEngine (Unity can't run here): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;
    internal bool pendingDestroy;

    public static void Destroy(Object obj)
    {
        if (obj is not null && !obj.destroyed && !obj.pendingDestroy)
        {
            obj.pendingDestroy = true;
            EngineLoop.pendingDestroys.Add(obj);
        }
    }

    public static T Instantiate<T>(T original) where T : Object
    {
        Object copy = (original ?? throw new ArgumentException("The Object you want to instantiate is null.")).CloneObject();
        copy.name = original.name + " (Clone)";
        return (T)copy;
    }

    protected virtual Object CloneObject()
    {
        // MemberwiseClone copies references, so a cloned GameObject shares the original's
        // component list and Transform. The GameObject constructor, which calls
        // EngineLoop.Register, does not run for the copy. Unity's Instantiate copies the whole
        // hierarchy and every component.
        Object copy = (Object)MemberwiseClone();
        copy.destroyed = copy.pendingDestroy = false;
        return copy;
    }

    internal virtual void DestroyNow() => destroyed = true;

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;

    public override string ToString() => name + " (" + GetType().FullName + ")";
}

public class Component : Object
{
    internal bool started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject?.transform;

    public T GetComponent<T>() where T : class => gameObject?.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    private readonly Transform trans = new Transform();
    private bool active = true;
    public int layer;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        EngineLoop.Register(this);
        Attach(trans);
    }

    public Transform transform => trans;
    public GameObject gameObject => this;
    public bool activeSelf => active;

    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                if (!t.gameObject.active)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        Attach(component);
        EngineLoop.SendMessage(component, "Awake");
        return component;
    }

    public T GetComponent<T>() where T : class
    {
        foreach (Component c in components)
        {
            if (c is T match)
            {
                return match;
            }
        }
        return null;
    }

    internal void Attach(Component component)
    {
        component.gameObject = this;
        component.name = name;
        components.Add(component);
    }

    internal override void DestroyNow()
    {
        if (destroyed)
        {
            return;
        }
        destroyed = true;
        foreach (Transform child in trans.children.ToArray())
        {
            child.gameObject.DestroyNow();
        }
        trans.SetParentKeepLocal(null);
        components.ForEach(c => c.destroyed = true);
        components.Clear();
        EngineLoop.Unregister(this);
    }
}

public class Transform : Component, IEnumerable
{
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Vector3 eulerAngles { get; set; }
    public int childCount => children.Count;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 world = position;
            SetParentKeepLocal(value);
            position = world;
        }
    }

    public Vector3 position
    {
        // The world position is the parents' positions plus the local one, whereas Unity also
        // applies each parent's rotation and scale.
        get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
        set => localPosition = parentTransform == null ? value : value - parentTransform.position;
    }

    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.GetEnumerator();
    /// <summary>
    /// Adds axis times angle to the Euler angles, whereas Unity composes a rotation about the axis.
    /// </summary>
    public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;

    internal void SetParentKeepLocal(Transform value)
    {
        if (parentTransform == value)
        {
            return;
        }
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
    }
}

public class Renderer : Component
{
    public Material material { get; set; }
    public bool enabled { get; set; } = true;
}

public class LineRenderer : Renderer
{
    private Vector3[] positions = new Vector3[0];

    public bool useWorldSpace { get; set; } = true;
    public int positionCount => positions.Length;

    /// <summary>
    /// The empty body drops both widths, whereas Unity sets the line's start and end width.
    /// </summary>
    public void SetWidth(float start, float end)
    {
    }
    public void SetVertexCount(int count) => Array.Resize(ref positions, Math.Max(0, count));
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
    public Vector3 GetPosition(int index) => positions[index];
}

public class ParticleSystem : Component
{
    public bool enableEmission { get; set; } = true;
}

public class TextMesh : Component
{
}

public class Camera : Component
{
    public RenderTexture targetTexture { get; set; }

    public delegate void CameraCallback(Camera cam);
    public static CameraCallback onPreRender;

    // Draws nothing; only tells onPreRender, as Unity does before a camera renders.
    public void Render()
    {
        onPreRender?.Invoke(this);
    }
}

public class Material : Object
{
    private Dictionary<string, Color> colors = new Dictionary<string, Color>();
    private Dictionary<string, float> floats = new Dictionary<string, float>();
    private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public Material()
    {
    }

    public Color color
    {
        get => GetColor("_Color");
        set => SetColor("_Color", value);
    }

    public Texture mainTexture
    {
        get => textures.GetValueOrDefault("_MainTex");
        set => textures["_MainTex"] = value;
    }

    public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    public Color GetColor(string propertyName) => colors.GetValueOrDefault(propertyName);
    public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
    public float GetFloat(string propertyName) => floats.GetValueOrDefault(propertyName);

    public bool HasProperty(string propertyName)
    {
        return colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
    }

    protected override Object CloneObject()
    {
        var copy = (Material)base.CloneObject();
        copy.CopyTables(this);
        return copy;
    }

    private void CopyTables(Material source)
    {
        colors = new Dictionary<string, Color>(source.colors);
        floats = new Dictionary<string, float>(source.floats);
        textures = new Dictionary<string, Texture>(source.textures);
    }
}

public class TextAsset : Object
{
    public TextAsset(string text) => this.text = text;

    public string text { get; }
}
