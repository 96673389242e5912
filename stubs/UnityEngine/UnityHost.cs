// Stand-in for the Unity engine: the frame loop, the object life cycle (Awake, OnEnable, Start,
// FixedUpdate, Update, OnMouseOver/OnMouseExit, OnDisable), deferred Destroy, scene loading from
// the listings, Instantiate, SendMessage, and UnityHost, the one public class with which the
// player and the tests drive it (taps, keys, waiting, the text view).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> Roots = new List<GameObject>();

        private static readonly List<Object> _toDestroy = new List<Object>();
        private static List<Action> _nextFrame = new List<Action>();
        private static string _pendingScene;
        private static GameObject _mouseTarget;
        private static readonly object _lock = new object();
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        private static double _lastFrameEnd;

        /// <summary>When true each frame lasts 1/60 s of wall time (the player); tests leave it false.</summary>
        public static bool RealTime { get; set; }
        /// <summary>Every line printed (Debug.Log, OpenURL, sounds, ads, social UI, exceptions).</summary>
        public static List<string> Log { get; } = new List<string>();
        /// <summary>Exceptions thrown by script callbacks, caught as Unity does.</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool Quit { get; internal set; }

        /// <summary>A fresh world: every object destroyed at once, all engine state back to its defaults.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray()) MarkDestroyed(root);
            Roots.Clear();
            _toDestroy.Clear();
            lock (_lock) _nextFrame.Clear();
            _pendingScene = null;
            _mouseTarget = null;
            Resources.Clear();
            PlayerPrefs.Clear();
            Social.Clear();
            SceneManager.Clear();
            lock (_lock) { Log.Clear(); Exceptions.Clear(); }
            Quit = false;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Input.Clear();
            Screen.Reset();
        }

        /// <summary>Loads a scene at once, with SceneManager.LoadScene's rules.</summary>
        public static void LoadScene(string name)
        {
            FlushDestroys();
            DoLoadScene(name);
            FlushDestroys();
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            List<Action> actions;
            lock (_lock) { actions = _nextFrame; _nextFrame = new List<Action>(); }
            foreach (Action a in actions) Guard(a);

            // Pending Starts; what they create starts in the same pass.
            for (int pass = 0; pass < 20; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in LiveBehaviours())
                {
                    if (b._started || !b.enabled || !b._go._live || b._destroyed) continue;
                    b._started = any = true;
                    Call(b, "Start");
                }
                if (!any) break;
            }

            // FixedUpdate runs exactly once per frame here, before Update. Unity runs it on its
            // own fixed timestep, so it may run zero or several times in one frame.
            foreach (MonoBehaviour b in LiveBehaviours())
                if (Runs(b)) Call(b, "FixedUpdate");

            GameObject target = _mouseTarget;
            if (target != null && !target._destroyed)
            {
                if (HasEnabledCollider(target)) SendMouse(target, "OnMouseOver");
                // OnMouseExit comes in the frame the button is released, whereas Unity sends it
                // when the pointer leaves the collider. OnMouseEnter, OnMouseDown and OnMouseUp
                // are not sent by this loop.
                if (Input._up) SendMouse(target, "OnMouseExit");
            }

            foreach (MonoBehaviour b in LiveBehaviours())
                if (Runs(b)) Call(b, "Update");

            Input.Clear();
            FlushDestroys();
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                try { DoLoadScene(scene); } catch (Exception e) { Report(e); }
                FlushDestroys();
            }

            if (RealTime)
            {
                double wait = _lastFrameEnd + FrameTime - _clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            _lastFrameEnd = _clock.Elapsed.TotalSeconds;
        }

        /// <summary>Runs frames of 1/60 s covering the given time (stops early if the application quits).</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames && !Quit; i++) Frame();
        }

        /// <summary>A tap: a frame with the button down, then one with it up, on the object at the path.
        /// False (and no frames) when it is missing, inactive or has no enabled BoxCollider2D.</summary>
        public static bool Click(string path)
        {
            GameObject go = Find(path);
            // Only a BoxCollider2D counts here, whereas Unity's mouse messages work with any 2D or
            // 3D collider.
            if (go == null || !go.activeInHierarchy || !HasEnabledCollider(go)) return false;
            _mouseTarget = go;
            Input._down = true;
            Frame();
            Input._up = true;
            Frame();
            _mouseTarget = null;
            return true;
        }

        /// <summary>One frame in which Input.GetKeyDown(key) is true.</summary>
        public static void Key(KeyCode key)
        {
            Input._key = key;
            Frame();
        }

        /// <summary>The object at a '/'-separated path from a root object, active or not, or null.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject root in Roots)
            {
                if (root.name != rootName || root._destroyed) continue;
                if (slash < 0) return root;
                Transform t = root._transform.Find(path.Substring(slash + 1));
                if (t != null) return t._go;
            }
            return null;
        }

        /// <summary>The text view: each active object, indented, with its text, sprite and alpha, and local position.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Roots) ShowObject(sb, root, 0);
            return sb.ToString();
        }

        /// <summary>Runs the action at the beginning of the next frame.</summary>
        public static void OnNextFrame(Action a)
        {
            lock (_lock) _nextFrame.Add(a);
        }

        /// <summary>Prints a line and records it in Log.</summary>
        public static void Print(string line)
        {
            lock (_lock)
            {
                Log.Add(line);
                Console.WriteLine(line);
            }
        }

        // ---- life cycle -------------------------------------------------------------------

        private static bool ShouldBeLive(GameObject go)
        {
            if (!go._activeSelf || go._destroyed) return false;
            Transform p = go._transform._parent;
            return p == null ? Roots.Contains(go) : p._go._live;
        }

        // Awake (once) and OnEnable for each component, then the same for the children, top-down.
        internal static void Activate(GameObject go)
        {
            if (go._live || !ShouldBeLive(go)) return;
            go._live = true;
            foreach (Component c in go._components.ToArray())
            {
                if (!go._live) return;
                if (c is MonoBehaviour b && !b._destroyed) Wake(b);
            }
            foreach (Transform child in go._transform._children.ToArray())
            {
                if (!go._live) return;
                Activate(child._go);
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake");
            }
            if (b._go._live && b.enabled && !b._onEnabled && !b._destroyed)
            {
                b._onEnabled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go._live) return;
            go._live = false;
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b) Disable(b);
            foreach (Transform child in go._transform._children.ToArray()) Deactivate(child._go);
        }

        private static void Disable(MonoBehaviour b)
        {
            if (!b._onEnabled) return;
            b._onEnabled = false;
            Call(b, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b._go == null || !b._go._live) return;
            if (b.enabled) Wake(b);
            else Disable(b);
        }

        internal static void SetParent(Transform t, Transform parent)
        {
            GameObject go = t._go;
            if (t._parent != null) t._parent._children.Remove(t);
            else Roots.Remove(go);
            t._parent = parent;
            if (parent != null) parent._children.Add(t);
            else Roots.Add(go);
            bool should = ShouldBeLive(go);
            if (go._live && !should) Deactivate(go);
            else if (!go._live && should) Activate(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = NewComponent(go, type);
            if (c is MonoBehaviour b && go._live) Wake(b);
            return c;
        }

        private static Component NewComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) throw new ArgumentException("Transform is implicit: every GameObject has one");
            Component c = (Component)Activator.CreateInstance(type, true);
            c._go = go;
            go._components.Add(c);
            return c;
        }

        private static bool Runs(MonoBehaviour b)
        {
            return b._started && b.enabled && b._go._live && !b._destroyed;
        }

        // Behaviours of active objects, in hierarchy order, as a snapshot.
        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in Roots.ToArray()) CollectLive(root, list);
            return list;
        }

        private static void CollectLive(GameObject go, List<MonoBehaviour> list)
        {
            if (!go._live) return;
            foreach (Component c in go._components)
                if (c is MonoBehaviour b) list.Add(b);
            foreach (Transform child in go._transform._children) CollectLive(child._go, list);
        }

        private static bool HasEnabledCollider(GameObject go)
        {
            foreach (Component c in go._components)
                if (c is BoxCollider2D col && col.enabled) return true;
            return false;
        }

        private static void SendMouse(GameObject go, string method)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b && b.enabled && go._live && !b._destroyed) Call(b, method);
        }

        // ---- script calls ------------------------------------------------------------------

        private static readonly Dictionary<(Type, string, bool), MethodInfo> _methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived method of that name, whatever its access; with an argument a
        // one-parameter method is preferred, without one a parameterless one.
        private static MethodInfo FindMethod(Type type, string name, bool withArg, bool magic)
        {
            (Type, string, bool) key = (type, name, withArg);
            if (_methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == (withArg ? 1 : 0)) { found = m; break; }
                    if (n <= 1 && !magic && fallback == null) fallback = m;
                }
            }
            found = found ?? fallback;
            _methods[key] = found;
            return found;
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method, false, true);
            if (m == null) return;
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Report(e); }
        }

        internal static void SendMessage(GameObject go, string method, object value, bool withArg)
        {
            go.CheckAlive();
            bool received = false;
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b._destroyed) continue;
                MethodInfo m = FindMethod(b.GetType(), method, withArg, false);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    object arg = value;
                    if (ps[0].ParameterType == typeof(object[]) && !(arg is object[]))
                        arg = withArg ? new object[] { arg } : new object[0];
                    args = new object[] { arg };
                }
                try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
                catch (Exception e) { Report(e); }
            }
            if (!received) Print("SendMessage " + method + " has no receiver! (" + go.name + ")");
        }

        private static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Report(e); }
        }

        // Printed like Unity's console and recorded; the frame goes on.
        internal static void Report(Exception e)
        {
            lock (_lock) Exceptions.Add(e);
            StringBuilder sb = new StringBuilder(e.GetType().Name + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
                if (!line.Contains(" System.Reflection.") && !line.Contains(" UnityEngine.UnityHost.")) sb.Append('\n').Append(line.TrimEnd());
            Print(sb.ToString());
        }

        // ---- destroy, instantiate, find --------------------------------------------------------

        internal static void QueueDestroy(Object obj)
        {
            if (obj == null) return;
            _toDestroy.Add(obj);
        }

        private static void FlushDestroys()
        {
            while (_toDestroy.Count > 0)
            {
                Object[] list = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        /// <summary>
        /// Neither GameObjects nor components get OnDestroy here. Unity calls it, after OnDisable,
        /// on each awoken script of a destroyed object and on a destroyed script itself.
        /// </summary>
        private static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject go)
            {
                if (go._template) { Print("Destroying assets is not permitted to avoid data loss (" + go.name + ")."); return; }
                Deactivate(go);
                Transform t = go._transform;
                if (t._parent != null) t._parent._children.Remove(t);
                else Roots.Remove(go);
                t._parent = null;
                MarkDestroyed(go);
            }
            else if (o is Transform)
            {
                Print("Can't destroy Transform component of '" + o.name + "'.");
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) Disable(b);
                c._go?._components.Remove(c);
                c._destroyed = true;
            }
            else o._destroyed = true;
        }

        internal static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            go._live = false;
            foreach (Component c in go._components) c._destroyed = true;
            foreach (Transform child in go._transform._children) MarkDestroyed(child._go);
        }

        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?._go;
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            Roots.Add(copy);
            Activate(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source._transform] = copy._transform;
            copy._transform.localPosition = source._transform.localPosition;
            copy._transform.localScale = source._transform.localScale;
            copy._transform.localEulerAngles = source._transform.localEulerAngles;
            foreach (Component c in source._components)
                if (!(c is Transform)) map[c] = NewComponent(copy, c.GetType());
            foreach (Transform child in source._transform._children)
            {
                GameObject cc = CopyTree(child._go, map);
                cc._transform._parent = copy._transform;
                copy._transform._children.Add(cc._transform);
            }
            return copy;
        }

        // Engine components keep all their state; scripts their serialized public fields (values,
        // strings, enums, engine structs and object references, remapped inside the copy).
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    Type ft = f.FieldType;
                    // Unity also copies private fields marked SerializeField, and arrays and lists
                    // of serializable types. Here, script fields outside this set keep the values
                    // the new instance was created with.
                    if (!engine && !(f.IsPublic && (ft.IsPrimitive || ft.IsEnum || ft == typeof(string)
                        || typeof(Object).IsAssignableFrom(ft) || (ft.IsValueType && ft.Namespace == "UnityEngine")))) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    f.SetValue(to, v);
                }
            }
        }

        // Over active objects (active in the hierarchy, whether or not Awake has reached them yet).
        internal static T FindOfType<T>(bool enabledOnly = false) where T : Object
        {
            foreach (GameObject root in Roots.ToArray())
            {
                T found = FindIn<T>(root, enabledOnly);
                if (found != null) return found;
            }
            return null;
        }

        private static T FindIn<T>(GameObject go, bool enabledOnly) where T : Object
        {
            if (!go._activeSelf || go._destroyed) return null;
            foreach (Component c in go._components)
                if (c is T found && (!enabledOnly || !(c is Behaviour b) || b.enabled)) return found;
            foreach (Transform child in go._transform._children)
            {
                T found = FindIn<T>(child._go, enabledOnly);
                if (found != null) return found;
            }
            return null;
        }

        // ---- scenes ------------------------------------------------------------------------

        internal static void RequestScene(string name) { _pendingScene = name; }

        private static void DoLoadScene(string name)
        {
            string file = Resources.Resolve("Scenes/" + name + ".txt");
            // A missing scene throws here, while Unity's LoadScene logs an error instead. Inside
            // Frame the exception is reported and the frame goes on.
            if (file == null) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: no listing Assets/Scenes/" + name + ".txt");
            List<Listing.Node> nodes = Listing.Parse(file);
            foreach (GameObject root in Roots.ToArray())
                if (!root._keep) DestroyNow(root);
            List<GameObject> built = new List<GameObject>();
            foreach (Listing.Node n in nodes) built.Add(Build(n));
            Roots.AddRange(built);
            foreach (GameObject go in built) Activate(go);
            SceneManager.RaiseLoaded(name);
        }

        // Builds an object tree from a listing without running anything.
        internal static GameObject Build(Listing.Node n)
        {
            GameObject go = new GameObject(n.Name, false);
            go._activeSelf = n.Active;
            foreach (Listing.Comp comp in n.Components)
            {
                Component c = NewComponent(go, comp.Type);
                foreach (KeyValuePair<string, string> field in comp.Fields) Listing.SetField(c, field.Key, field.Value, n);
            }
            foreach (Listing.Node child in n.Children)
            {
                GameObject cg = Build(child);
                cg._transform._parent = go._transform;
                go._transform._children.Add(cg._transform);
            }
            return go;
        }

        // ---- text view ---------------------------------------------------------------------

        private static void ShowObject(StringBuilder sb, GameObject go, int depth)
        {
            if (!go._activeSelf || go._destroyed) return;
            sb.Append(' ', depth * 2).Append(go.name);
            Text text = null;
            SpriteRenderer sr = null;
            foreach (Component c in go._components)
            {
                if (c is Text tx && text == null) text = tx;
                if (c is SpriteRenderer s && sr == null) sr = s;
            }
            if (text != null) sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
            if (sr != null) sb.Append(" [").Append(sr.sprite != null ? sr.sprite.name : "-").Append(" a=").Append(F2(sr.color.a)).Append(']');
            Vector3 p = go._transform.localPosition;
            sb.Append(" (").Append(F2(p.x)).Append(", ").Append(F2(p.y)).Append(')').Append('\n');
            foreach (Transform child in go._transform._children) ShowObject(sb, child._go, depth + 1);
        }

        private static string F2(float v)
        {
            string s = v.ToString("0.00", CultureInfo.InvariantCulture);
            return s == "-0.00" ? "0.00" : s;
        }
    }
}
