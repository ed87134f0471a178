// Stand-in for the Unity engine's built-in components and assets with state only, plus Resources and PlayerPrefs (no rendering, audio or physics)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first active enabled camera tagged "MainCamera", else the first camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in EngineLoop.components)
                    if (c is Camera cam && !cam.destroyed)
                    {
                        if (cam.isActiveAndEnabled && cam.tag == "MainCamera") return cam;
                        if (first is null) first = cam;
                    }
                // With no camera that is both active and tagged "MainCamera", this stub returns
                // the first camera found, even an untagged or disabled one, where Unity's
                // Camera.main gives null.
                return first;
            }
        }

        // Fixed mapping: 100 screen pixels per world unit, from the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x / 100f, p.y / 100f, 0f) + transform.position;
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;
        public Color startColor = Color.white, endColor = Color.white;
        public int sortingOrder;
        [SerializeField] Vector3[] m_Positions = new Vector3[0];
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { public float alpha = 1f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        [NonSerialized] public List<AudioClip> played = new List<AudioClip>();
        public void Play() { if (clip != null) played.Add(clip); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip); }
    }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
    }

    public class TextAsset : Object
    {
        public string text { get; }
        internal TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    // Reads Resources/<path>.* beside the program.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Path.GetFileName(full);
            // Asking for any type that TextAsset cannot be assigned to gives null in this stub,
            // unlike Unity, which also loads sprites, audio clips and other assets from a
            // Resources folder.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return null;
            var found = Directory.GetFiles(dir, file + ".*").OrderBy(f => f).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file);
            return found == null ? null : new TextAsset(File.ReadAllText(found)) { name = file };
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    // Saved to a file at once, one "key=value" line each; loaded when first used or when path changes.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static string loadedFrom;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, int>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int i = line.LastIndexOf('=');
                        if (i > 0 && int.TryParse(line.Substring(i + 1), out var v)) values[line.Substring(0, i)] = v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the whole file at once in this stub, while Unity keeps changes
            // in memory until PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
