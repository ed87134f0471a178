// Stand-in for the Unity engine's events, UI, event-system, video and scene-management modules (no rendering or input devices)
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Persistent listeners are the serialized ones (copied and re-targeted by Instantiate); runtime ones are not copied.
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> persistent = new List<Delegate>(), runtime = new List<Delegate>();

        internal UnityEventBase CopyFor(IDictionary<object, object> map)
        {
            var n = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var d in persistent)
                n.persistent.Add(d.Target != null && map.TryGetValue(d.Target, out var t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d);
            return n;
        }

        // Persistent first, then runtime; a listener whose target object is destroyed is skipped.
        internal IEnumerable<Delegate> Calls()
        {
            var all = new List<Delegate>(persistent);
            all.AddRange(runtime);
            foreach (var d in all) if (!(d.Target is Object o) || o != null) yield return d;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void AddPersistentListener(UnityAction call) => persistent.AddRange(call.GetInvocationList());
        public void Invoke() { foreach (var d in Calls()) ((UnityAction)d)(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void Invoke(T0 arg0) { foreach (var d in Calls()) ((UnityAction<T0>)d)(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    // Each frame while enabled: places the active children in sibling order on the grid, scaled by its own localScale.
    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public int constraintCount = 1;

        void Update()
        {
            int i = 0, n = Math.Max(1, constraintCount);
            foreach (var ch in transform.children)
            {
                if (!ch.gameObject.activeSelf) continue;
                int col = i % n, row = i / n;
                i++;
                var lp = new Vector3(padding.left + col * (cellSize.x + spacing.x), -(padding.top + row * (cellSize.y + spacing.y)), 0f);
                ch.localPosition = Vector3.Scale(transform.localScale, lp);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        [NonSerialized] GameObject selected;
        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject selected) => this.selected = selected;
        void Awake() => current = this;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame: destroys every root not kept by DontDestroyOnLoad and runs the scene's builder
        // (Awake calls held until it returns).
        public static void LoadScene(string sceneName)
        {
            if (!EngineLoop.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered (SceneManager.AddScene).");
            EngineLoop.pendingScene = sceneName;
        }

        // Host side: registers the builder that makes the scene's objects.
        public static void AddScene(string sceneName, Action builder) => EngineLoop.scenes[sceneName] = builder;
    }
}
