// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, scenes, time and input.
// UnityHost is the stand-in's own door for the host program (there is no such class in Unity): it
// registers and loads scenes, runs frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static int _sceneCount, _currentScene, _buildingScene = -2;
        static string _pendingScene;
        static AsyncOperation _pendingOperation;
        static float _fixedTime;
        static long _yieldCount;

        /// <summary>Everything the game logged, opened or asked for, for the host to read.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;

        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

        /// <summary>Loads a registered scene at once, as the player does with the first scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in _objects.Where(g => g.transform.parent == null && g._scene != -1).ToList()) DestroyNow(go);
            _buildingScene = ++_sceneCount;
            _scenes[name]();
            _currentScene = _buildingScene;
            _buildingScene = -2;
            foreach (var mb in _behaviours.ToList()) if (!mb._awoken) Awaken(mb.gameObject);
        }

        internal static AsyncOperation LoadLater(string name)
        {
            _pendingScene = name;
            return _pendingOperation = new AsyncOperation();
        }

        /// <summary>Marks an object built in a scene as a template (prefab): it stays out of the scene.</summary>
        public static GameObject Template(GameObject go) { go._template = true; return go; }

        public static void PressKey(KeyCode key) { Input._down.Add(key); }
        public static void SetMouse(Vector3 position, bool held) { Input.mousePosition = position; Input._mouse = held; }
        public static void SetAxis(string name, float value) { Input._axes[name] = value; }
        public static void SetTouches(params Touch[] touches) { Input._touches = touches; }

        /// <summary>Runs frames of dt (unscaled) seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        public static void Frame(float dt = 0.02f)
        {
            Time.frameCount++;
            if (_pendingScene != null)
            {
                var op = _pendingOperation;
                string name = _pendingScene;
                _pendingScene = null;
                LoadScene(name);
                op.isDone = true;
            }
            float scaled = dt * Time.timeScale;
            Time.time += scaled;
            _fixedTime += scaled;
            RunStarts();
            while (_fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                _fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Resume(co => co._wait is WaitForFixedUpdate);
                RunStarts();
            }
            Time.deltaTime = scaled;
            Each("Update");
            Resume(co => co._frame < Time.frameCount && (co._wait == null
                || co._wait is WaitForSeconds && Time.time >= co._resumeAt
                || co._wait is AsyncOperation op && op.isDone));
            Each("LateUpdate");
            Resume(co => co._wait is WaitForEndOfFrame);
            foreach (var pair in _destroyQueue.Where(p => p.Value <= Time.time).ToList())
            {
                _destroyQueue.Remove(pair);
                DestroyNow(pair.Key);
            }
            Input._down.Clear();
            Input._mousePrevious = Input._mouse;
        }

        /// <summary>Drops every object, scene, coroutine and input, as a new start of the player would.</summary>
        public static void Reset()
        {
            foreach (var go in _objects) go._destroyed = true;
            foreach (var mb in _behaviours) mb._destroyed = true;
            _objects.Clear(); _behaviours.Clear(); _coroutines.Clear(); _destroyQueue.Clear(); _scenes.Clear();
            _pendingScene = null; _fixedTime = 0;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            Input._down.Clear(); Input._axes.Clear(); Input._mouse = Input._mousePrevious = false; Input._touches = new Touch[0];
            Log.Clear(); OpenedUrls.Clear(); QuitRequested = false;
            AudioListener.volume = 1f;
            PlayerPrefs.Reload();
        }

        internal static IEnumerable<GameObject> LiveObjects() { return _objects.Where(g => g.IsLive); }
        internal static bool IsSceneLive(int scene) { return scene != _buildingScene; }

        internal static void Register(GameObject go)
        {
            go._scene = _buildingScene != -2 ? _buildingScene : _currentScene;
            _objects.Add(go);
        }

        internal static void Register(MonoBehaviour mb) { _behaviours.Add(mb); }

        internal static void Awaken(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponentsInChildren<Behaviour>())
            {
                if (b._destroyed || !b.gameObject.activeInHierarchy) continue;
                if (!b._awoken) { b._awoken = true; Call(b, "Awake"); }
                if (b.enabled && !b._enabledCalled && b.gameObject.activeInHierarchy) { b._enabledCalled = true; Call(b, "OnEnable"); }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var b in go.GetComponentsInChildren<Behaviour>(true))
            {
                if (b._enabledCalled) { b._enabledCalled = false; Call(b, "OnDisable"); }
                if (b is MonoBehaviour mb) StopCoroutines(mb, null);
            }
        }

        internal static void DestroyLater(Object obj, float t) { _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is Behaviour b && b._enabledCalled) { b._enabledCalled = false; Call(b, "OnDisable"); }
                if (c is MonoBehaviour mb) { StopCoroutines(mb, null); _behaviours.Remove(mb); }
                c.gameObject._components.Remove(c);
                c._destroyed = true;
                return;
            }
            if (go.activeInHierarchy) Deactivated(go);
            if (go.transform.parent != null) go.transform.parent._children.Remove(go.transform);
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject._destroyed = true;
                _objects.Remove(t.gameObject);
                foreach (var c in t.gameObject._components)
                {
                    c._destroyed = true;
                    if (c is MonoBehaviour mb) { StopCoroutines(mb, null); _behaviours.Remove(mb); }
                }
            }
        }

        static void RunStarts()
        {
            foreach (var mb in _behaviours.ToList())
                if (!mb._started && mb._awoken && Runs(mb)) { mb._started = true; Call(mb, "Start"); }
        }

        static bool Runs(MonoBehaviour mb) { return !mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.IsLive; }

        static void Each(string method)
        {
            foreach (var mb in _behaviours.ToList()) if (mb._started && Runs(mb)) Call(mb, method);
        }

        internal static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            string key = type.FullName + "." + name + args.Length;
            MethodInfo m;
            if (_methods.TryGetValue(key, out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            return _methods[key] = m;
        }

        internal static void Call(Behaviour b, string name, Collider other = null)
        {
            var m = FindMethod(b.GetType(), name, other == null ? Type.EmptyTypes : new[] { typeof(Collider) });
            if (m == null) return;
            try { m.Invoke(b, other == null ? null : new object[] { other }); }
            catch (TargetInvocationException e) { Debug.LogError("Exception: " + e.InnerException); }
        }

        internal static void SendTrigger(Collider target, Collider other)
        {
            foreach (var mb in target.GetComponents<MonoBehaviour>()) if (Runs(mb)) Call(mb, "OnTriggerEnter", other);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { _owner = owner, _routine = routine, _name = name };
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in _coroutines) if (co._owner == owner && (name == null || co._name == name)) co._done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co._done)
            {
                bool more;
                try { more = co._routine.MoveNext(); }
                catch (Exception e) { Debug.LogError("Exception: " + e); more = false; }
                if (co._done) return;
                if (!more)
                {
                    co._done = true;
                    _coroutines.Remove(co);
                    foreach (var waiter in co._waiters) Step(waiter);
                    return;
                }
                object y = co._routine.Current;
                if (y is IEnumerator nested) y = StartCoroutine(co._owner, nested, null);
                if (y is Coroutine child)
                {
                    if (child._done) continue;
                    child._waiters.Add(co);
                }
                co._wait = y;
                co._frame = Time.frameCount;
                co._yield = ++_yieldCount;
                if (y is WaitForSeconds w) co._resumeAt = Time.time + w._seconds;
                return;
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            long before = _yieldCount;
            foreach (var co in _coroutines.ToList())
                if (!co._done && co._yield <= before && !(co._wait is Coroutine) && ready(co)) Step(co);
            _coroutines.RemoveAll(c => c._done);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal string _name;
        internal object _wait;
        internal int _frame;
        internal long _yield;
        internal float _resumeAt;
        internal bool _done;
        internal readonly List<Coroutine> _waiters = new List<Coroutine>();
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Space, Escape, RightCommand }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        internal static bool _mouse, _mousePrevious;
        internal static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _mouse && !_mousePrevious; }
        public static bool GetMouseButton(int button) { return button == 0 && _mouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !_mouse && _mousePrevious; }
        public static float GetAxis(string axisName) { float v; return _axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static int touchCount { get { return _touches.Length; } }
        public static Touch[] touches { get { return _touches; } }
        public static Touch GetTouch(int index) { return _touches[index]; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return UnityHost.LoadLater(sceneName); }
    }
}
