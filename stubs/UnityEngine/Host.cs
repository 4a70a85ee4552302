// The host part of the engine stand-in: what the Unity editor and player do around the scripts.
// It registers scene builders by name, loads scenes, runs frames in Unity's order, sets the input
// for the coming frame and resets everything between tests. src/ never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Drives the scripts the way the player loop does. Builders registered by name create a
        /// scene's objects, and Build holds back Awake and OnEnable until a whole build, nested
        /// builds included, is done. Frame applies queued input, advances time, finishes async
        /// loads, then runs Start, FixedUpdate with physics, Update, coroutine steps, tweens and
        /// LateUpdate, then flushes destroys and any pending scene. Callbacks are found by
        /// reflection and cached per type, and their exceptions are caught, logged and kept in
        /// Exceptions. Copy clones an object tree and remaps references among the copies. All of
        /// this state is static, so Reset clears it between tests.
        /// </summary>
        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Routine> coroutines = new List<Routine>();
        internal static List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        internal static string activeScene = "";
        internal static string pendingScene;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Action> resets = new List<Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<MonoBehaviour> deferred;
        static int building;
        static float fixedAccumulator;
        static HashSet<KeyCode> pendingDown = new HashSet<KeyCode>();
        static bool pendingMouseDown, pendingMouseUp;
        static Vector2 pendingScroll;
        static List<Touch> pendingTouches = new List<Touch>();
        internal static bool makingAsset;

        /// <summary>Set when the game asks to quit (Application.Quit); the host ends the run.</summary>
        public static bool QuitAsked;

        /// <summary>Exceptions thrown by the scripts' callbacks: logged and kept, as Unity's console does.</summary>
        public static List<Exception> Exceptions = new List<Exception>();

        /// <summary>Called when the active scene changes, with its new name.</summary>
        public static event Action<string> SceneChanged;

        public static float FrameTime = 1f / 60f;

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, then the scene's builder runs.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (AsyncOperation op in asyncOps) op.dropped = true;
            asyncOps.Clear();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            }
            activeScene = name;
            Time.levelLoadTime = Time.scaledTime;
            if (scenes.TryGetValue(name, out Action builder)) Build(builder);
            else Console.WriteLine("Scene '" + name + "' has no builder: it is empty.");
            SceneChanged?.Invoke(name);
        }

        /// <summary>Builds objects as a scene file would: Awake and OnEnable run after the whole build, with the fields set.</summary>
        public static void Build(Action build)
        {
            if (building++ == 0) deferred = new List<MonoBehaviour>();
            try
            {
                build();
            }
            finally
            {
                if (--building == 0)
                {
                    List<MonoBehaviour> list = deferred;
                    deferred = null;
                    foreach (MonoBehaviour mb in list)
                    {
                        if (mb && mb.gameObject.activeInHierarchy) Activate(mb);
                    }
                }
            }
        }

        /// <summary>Builds a prefab: an asset outside the scene that Resources.Load and Instantiate use.</summary>
        public static GameObject RegisterPrefab(string name, Func<GameObject> build)
        {
            makingAsset = true;
            GameObject go;
            try
            {
                go = build();
            }
            finally
            {
                makingAsset = false;
            }
            Resources.registered[name] = go;
            return go;
        }

        /// <summary>Runs one frame of FrameTime seconds of wall time, in Unity's order.</summary>
        public static void Frame()
        {
            ApplyInput();
            Time.unscaled += FrameTime;
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.scaledTime += Time.frameDelta;

            foreach (AsyncOperation op in asyncOps.ToArray())
            {
                if (op.Step())
                {
                    op.isDone = true;
                    op.progress = 1;
                    asyncOps.Remove(op);
                    LoadScene(op.scene);
                    break;
                }
            }

            StartPending();
            // Unity clamps deltaTime to Time.maximumDeltaTime, but nothing caps the frame delta
            // here, so a large FrameTime or timeScale runs as many FixedUpdate steps as the
            // accumulator holds.
            fixedAccumulator += Time.frameDelta;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                try
                {
                    Call("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                finally
                {
                    Time.inFixed = false;
                }
            }
            StartPending();
            Call("Update");
            StepCoroutines();
            LeanTween.Tick();
            Call("LateUpdate");

            ProcessDestroys();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames for the given seconds of wall time.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 0.0001);
            Frames(n);
        }

        /// <summary>Runs frames until the condition holds or the seconds run out; true when it holds.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        // Input for the coming frame.

        /// <summary>Presses a key for one frame: down in the coming frame, up in the one after.</summary>
        public static void Press(KeyCode k)
        {
            pendingDown.Add(k);
        }

        public static void MouseMove(Vector3 screenPosition)
        {
            Input.mouse = screenPosition;
        }

        /// <summary>Presses the left mouse button in the coming frame.</summary>
        public static void MouseDown()
        {
            pendingMouseDown = true;
        }

        public static void MouseUp()
        {
            pendingMouseUp = true;
        }

        /// <summary>Turns the mouse wheel in the coming frame only (Input.mouseScrollDelta).</summary>
        public static void Scroll(Vector2 delta)
        {
            pendingScroll = delta;
        }

        /// <summary>A touch in the coming frame only.</summary>
        public static void Touch(Vector2 position, TouchPhase phase)
        {
            pendingTouches.Add(new Touch { position = position, phase = phase });
        }

        static void ApplyInput()
        {
            Input.down.Clear();
            Input.held.RemoveWhere(k => !pendingDown.Contains(k));
            foreach (KeyCode k in pendingDown)
            {
                if (Input.held.Add(k)) Input.down.Add(k);
            }
            pendingDown.Clear();
            Input.mouseDown = pendingMouseDown && !Input.mouseHeld;
            Input.mouseUp = pendingMouseUp && Input.mouseHeld;
            if (pendingMouseDown) Input.mouseHeld = true;
            if (pendingMouseUp) Input.mouseHeld = false;
            pendingMouseDown = pendingMouseUp = false;
            Input.scroll = pendingScroll;
            pendingScroll = Vector2.zero;
            Input.touchList = pendingTouches;
            pendingTouches = new List<Touch>();
        }

        /// <summary>A fresh start: no objects, time 0, empty PlayerPrefs in a new temp folder (or the same folder, read back, for a restart).</summary>
        public static void Reset(bool keepData = false)
        {
            makingAsset = false;
            building = 0;
            deferred = null;
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            asyncOps.Clear();
            scenes.Clear();
            Resources.registered.Clear();
            Exceptions.Clear();
            QuitAsked = false;
            SceneChanged = null;
            activeScene = "";
            pendingScene = null;
            Time.scaledTime = Time.unscaled = Time.levelLoadTime = Time.frameDelta = 0;
            Time.timeScale = 1;
            fixedAccumulator = 0;
            Input.held.Clear();
            Input.down.Clear();
            Input.mouse = Vector3.zero;
            Input.mouseHeld = false;
            Input.scroll = pendingScroll = Vector2.zero;
            Input.touchList.Clear();
            pendingDown.Clear();
            pendingTouches.Clear();
            if (!keepData)
            {
                Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game_test_" + Guid.NewGuid().ToString("N"));
            }
            PlayerPrefs.Load();
            Application.absoluteURL = "";
            Application.lastOpenedURL = null;
            Debug.unityLogger.logEnabled = true;
            foreach (Action r in resets) r();
        }

        internal static void AddReset(Action reset)
        {
            resets.Add(reset);
        }

        // Callbacks.

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type c = t; c != null && m == null && c != typeof(MonoBehaviour); c = c.BaseType)
            {
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            methods[key] = m;
            return m;
        }

        static void Invoke(MonoBehaviour mb, string method, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), method);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex)
            {
                Exceptions.Add(ex.InnerException);
                Console.Error.WriteLine(mb.GetType().Name + "." + method + ": " + ex.InnerException);
            }
        }

        /// <summary>Calls a named callback on every MonoBehaviour of an active object, as Unity delivers contacts and SendMessage.</summary>
        internal static void Send(GameObject go, string method, object arg)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Invoke(mb, method, arg);
            }
        }

        /// <summary>Delivers an animation event or a message by name to an object's scripts.</summary>
        public static void SendMessage(GameObject go, string method)
        {
            Send(go, method, null);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken) yield return mb;
                }
            }
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Running().ToArray())
            {
                if (mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Invoke(mb, "Start", null);
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour mb in Running().ToArray())
            {
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Invoke(mb, method, null);
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.gameObject.asset) return;
            if (deferred != null)
            {
                if (!deferred.Contains(mb)) deferred.Add(mb);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake", null);
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Invoke(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Invoke(mb, "OnDisable", null);
            }
            if (!mb.gameObject.activeInHierarchy) coroutines.RemoveAll(r => r.owner == mb);
        }

        // Coroutines.

        internal static void StartCoroutine(MonoBehaviour mb, IEnumerator e)
        {
            Routine r = new Routine { owner = mb };
            r.stack.Push(e);
            coroutines.Add(r);
            Advance(r);
        }

        static void StepCoroutines()
        {
            foreach (Routine r in coroutines.ToArray())
            {
                if (!coroutines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) coroutines.Remove(r);
                else Advance(r);
            }
        }

        /// <summary>Runs a coroutine to its next yield; nested enumerators (a WWW, an AsyncOperation, a sub-routine) run inside it.</summary>
        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Exceptions.Add(ex);
                    Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + ex);
                    coroutines.Remove(r);
                    return;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (top is AsyncOperation || top is WWW) return;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    if (nested is AsyncOperation || nested is WWW) return;
                    continue;
                }
                return;
            }
            coroutines.Remove(r);
        }

        // Destroying.

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (o is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnabled)
                {
                    mb.onEnabled = false;
                    Invoke(mb, "OnDisable", null);
                }
                if (mb.awoken) Invoke(mb, "OnDestroy", null);
                coroutines.RemoveAll(r => r.owner == mb);
            }
            c.destroyed = true;
        }

        // Instantiate.

        internal static Object Copy(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component, such as a
            // ScriptableObject, comes back as the same instance here, whereas Unity's Instantiate
            // returns a copy of it.
            if (src == null) return original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> kv in map.ToArray())
            {
                if (kv.Key is Component oc && !(kv.Key is Transform)) CopyFields(oc, (Component)kv.Value, map);
            }
            Transform rt = root.transform;
            if (position.HasValue)
            {
                rt.SetParent(parent, false);
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            else if (parent != null && !worldPositionStays)
            {
                rt.SetParent(parent, false);
            }
            else
            {
                rt.localPosition = src.transform.position;
                rt.localRotation = src.transform.rotation;
                if (parent != null) rt.SetParent(parent, true);
            }
            Build(() =>
            {
                foreach (Transform t in rt.GetComponentsInChildren<Transform>(true))
                {
                    foreach (Component c in t.gameObject.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && t.gameObject.activeInHierarchy) Activate(mb);
                    }
                }
            });
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject copy = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            map[src] = copy;
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.selfActive = src.selfActive;
            if (src.transform is RectTransform srt) ((RectTransform)copy.transform).sizeDelta = srt.sizeDelta;
            Transform ct = copy.transform;
            map[src.transform] = ct;
            ct.localPositionV = src.transform.localPositionV;
            ct.localRotationQ = src.transform.localRotationQ;
            ct.localScaleV = src.transform.localScaleV;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children)
            {
                if (ch.destroyed) continue;
                GameObject cc = CloneTree(ch.gameObject, map);
                cc.transform.parentT = ct;
                ct.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field declared below MonoBehaviour is copied here, including private
            // fields without SerializeField and fields of types Unity does not serialize. Unity's
            // Instantiate goes through serialization, so in its clone such fields keep the values
            // the constructor gives them.
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            if (from is Object fo && !(from is Component)) ((Object)to).name = fo.name;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                object n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map);
                return n;
            }
            // A reference that is none of the kinds above, such as a dictionary, ends up shared
            // between the original and the clone here, where Unity's clone would not carry it over
            // at all.
            return v;
        }
    }
}
