// Helpers for building the scenes in code (a Unity project keeps its scenes in .unity files; here the
// scenes are the project's own start, written in C#). Art is a blank placeholder.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

public static class SceneKit
{
    /// <summary>
    /// Shared 4x4 texture behind every sprite made by BlankSprite; it is created on first use and
    /// then reused, so all blank sprites point at one texture.
    /// </summary>
    static Texture2D blankTexture;

    /// <summary>
    /// With a null parent the object is a scene root and the given position is in world space;
    /// otherwise the position is local to the parent.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // The false argument keeps the local transform instead of preserving the world pose,
            // so the localPosition set next is measured from the parent.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Shorthand for Obj followed by AddComponent; the returned component's gameObject is the new
    /// object.
    /// </summary>
    public static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    /// <summary>
    /// Deactivates and returns the same object so it can wrap Obj inline; anything later parented
    /// under it is inactive in the hierarchy too.
    /// </summary>
    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // uGUI element: its transform is a RectTransform
    public static T UI<T>(string name, Transform parent, float x = 0f, float y = 0f) where T : Component
    {
        // Passing typeof(RectTransform) to the constructor makes the transform a RectTransform
        // from the start; the position is local, with z fixed at 0.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Button2D treats bounds as half extents, so a size of 1 gives a 2 by 2 square around the
    /// position. A fresh UnityEvent replaces any earlier one and receives the actions in the order
    /// given.
    /// </summary>
    public static Button2D MakeButton(string name, Transform parent, float x, float y, float z, float size, params UnityAction[] actions)
    {
        Button2D button = Add<Button2D>(name, parent, x, y, z);
        button.bounds = new Vector2(size, size);
        button.someEvent = new UnityEvent();
        foreach (UnityAction action in actions)
        {
            button.someEvent.AddListener(action);
        }
        return button;
    }

    /// <summary>
    /// Listeners go on onClick in the order given; the button is placed through UI, so x and y are
    /// local to parent.
    /// </summary>
    public static UnityEngine.UI.Button MakeUIButton(string name, Transform parent, float x, float y, params UnityAction[] actions)
    {
        UnityEngine.UI.Button button = UI<UnityEngine.UI.Button>(name, parent, x, y);
        foreach (UnityAction action in actions)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    /// <summary>
    /// The position is set in world space after parenting, unlike Obj. A higher depth draws later,
    /// and the MainCamera tag is what Camera.main looks up.
    /// </summary>
    public static Camera MakeCamera(string name, Transform parent, Vector3 position, float depth, bool main)
    {
        Camera camera = Add<Camera>(name, parent);
        camera.transform.position = position;
        camera.depth = depth;
        camera.fieldOfView = 60f;
        if (main)
        {
            camera.gameObject.tag = "MainCamera";
        }
        return camera;
    }

    /// <summary>
    /// Each clip is registered under its own name so Play(clip.name) finds it, and the first
    /// becomes the default clip; with no clips no default is set here.
    /// </summary>
    public static Animation MakeAnimation(GameObject go, params AnimationClip[] clips)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (AnimationClip clip in clips)
        {
            animation.AddClip(clip, clip.name);
        }
        if (clips.Length > 0)
        {
            animation.clip = clips[0];
        }
        return animation;
    }

    // a clip of that length; events as pairs of time and function name
    public static AnimationClip MakeClip(string name, float length, params object[] events)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        // Walks the pairs two at a time, and the i + 1 bound drops an odd trailing item. Times
        // pass through Convert.ToSingle, so int or double literals work: MakeClip("hit", 0.5f,
        // 0.2, "Strike") fires Strike at 0.2 s. A name that is not a string throws
        // InvalidCastException.
        for (int i = 0; i + 1 < events.Length; i += 2)
        {
            AnimationEvent animationEvent = new AnimationEvent();
            animationEvent.time = Convert.ToSingle(events[i]);
            animationEvent.functionName = (string)events[i + 1];
            clip.AddEvent(animationEvent);
        }
        return clip;
    }

    public static Texture2D BlankTexture(int width, int height)
    {
        Texture2D texture = new Texture2D(width, height);
        // A new Color array holds default colors with every component 0, so every pixel is
        // transparent black; Apply uploads the pixels to the texture.
        texture.SetPixels(new Color[width * height]);
        texture.Apply();
        return texture;
    }

    public static Sprite BlankSprite(string name)
    {
        if (blankTexture == null)
        {
            blankTexture = BlankTexture(4, 4);
        }
        // The rect covers the whole 4x4 texture, and the pivot is its centre.
        Sprite sprite = UnityEngine.Sprite.Create(blankTexture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    public static AudioClip BlankAudio(string name, float seconds)
    {
        // One channel at 1000 samples per second, so seconds * 1000 samples gives that duration:
        // 1.5 s makes 1500 samples. The cast truncates the fraction.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// Clip names get the index as a suffix (name_0, name_1, and so on); a count of 0 gives an
    /// empty array.
    /// </summary>
    public static AudioClip[] BlankAudios(string name, int count, float seconds)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = BlankAudio(name + "_" + i, seconds);
        }
        return clips;
    }

    // Fills the still-empty fields of a component (and of its [Serializable] parts) with blank
    // placeholders: art and sound assets, and child objects named after the field for the scene
    // objects it reaches (GameObject, Transform, renderers, texts, animations, audio sources).
    public static void Fill(Component component)
    {
        Fill(component, component.transform);
    }

    public static void Fill(object target, Transform parent)
    {
        // Only public instance fields are visited. New children always go under the same parent,
        // the component's transform even at nested depths, so objects made for nested parts are
        // siblings rather than nested.
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // && binds tighter than ||, so a field is skipped when it is readonly, or when it is
            // already set and is not a [Serializable] part; set parts are still entered so their
            // empty fields get filled.
            if (field.IsInitOnly || field.GetValue(target) != null && !IsSerializableClass(field.FieldType))
            {
                continue;
            }
            Type type = field.FieldType;
            object value = null;
            // Types are matched exactly, so a subclass or any type not listed leaves value null.
            // Each created asset or child is named after the field, so a field hitSound gets a
            // clip or an object named hitSound.
            if (IsSerializableClass(type))
            {
                // A missing part is built with its parameterless constructor; a class without one
                // makes Activator throw MissingMethodException.
                object part = field.GetValue(target) ?? Activator.CreateInstance(type);
                Fill(part, parent);
                value = part;
            }
            else if (type == typeof(Sprite)) value = BlankSprite(field.Name);
            else if (type == typeof(AudioClip)) value = BlankAudio(field.Name, 1f);
            else if (type == typeof(Texture2D)) value = BlankTexture(8, 8);
            else if (type == typeof(Material)) value = new Material(Shader.Find("Sprites/Default"));
            else if (type == typeof(UnityEngine.Audio.AudioMixerSnapshot)) value = new UnityEngine.Audio.AudioMixerSnapshot();
            else if (type == typeof(GameObject)) value = Obj(field.Name, parent);
            else if (type == typeof(Transform)) value = Obj(field.Name, parent).transform;
            else if (type == typeof(UnityEngine.UI.Text) || type == typeof(UnityEngine.UI.Image)) value = UIOf(field.Name, parent, type);
            else if (type == typeof(SpriteRenderer) || type == typeof(MeshRenderer) || type == typeof(TextMesh)
                || type == typeof(Animation) || type == typeof(AudioSource))
            {
                // AddComponent(Type) returns a plain Component, and SetValue stores it into the
                // field of the matching type.
                value = Obj(field.Name, parent).AddComponent(type);
            }
            // Null here means the type was not matched, so the field keeps its current value.
            if (value != null)
            {
                field.SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// Non-generic twin of UI for a type known only at run time; it leaves the local position at
    /// zero.
    /// </summary>
    static Component UIOf(string name, Transform parent, Type type)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.AddComponent(type);
    }

    /// <summary>
    /// A part qualifies only if it is a class that declares [Serializable] itself (the false
    /// argument ignores inherited attributes), is not a Unity object, string, array or generic
    /// type, and sits in the global namespace. Library types such as UnityEvent are therefore never
    /// entered.
    /// </summary>
    static bool IsSerializableClass(Type type)
    {
        return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(type)
            && type != typeof(string) && !type.IsArray && !type.IsGenericType && type.Namespace == null;
    }
}
