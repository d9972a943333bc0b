// Stand-in for the Unity engine: the player loop, scenes and assets. The host (the start, the tests)
// registers the scenes and Resources assets, steps frames and delivers taps, as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // A fixed frame step, so that runs repeat.
        public const float Step = 0.02f;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
            public WWW download;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string pendingScene;
        internal static Scene activeScene;
        private static int frameCount;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(Object obj, float at)> dying = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// A new start of the player: no objects, scenes, assets or saved preferences, time at zero.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                Kill(go);
            }
            timers.Clear();
            routines.Clear();
            dying.Clear();
            scenes.Clear();
            resources.Clear();
            pendingScene = null;
            PlayerPrefs.prefs.Clear();
            Purchasing.UnityPurchasing.Reset();
            Time.time = 0f;
            Time.timeScale = 1f;
        }

        public static void AddScene(string _name, Action _build)
        {
            scenes[_name] = _build;
        }

        /// <summary>
        /// Takes an object out of the scene as an asset (a prefab or a Resources asset): it gets no
        /// messages and Find does not see it; only its copies do.
        /// </summary>
        public static GameObject MakeAsset(GameObject _go)
        {
            foreach (GameObject o in Tree(_go))
            {
                o.asset = true;
                objects.Remove(o);
            }
            return _go;
        }

        public static void AddResource(string _path, GameObject _asset) => resources[_path] = MakeAsset(_asset);

        public static void LoadScene(string _name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Kill(go);
            }
            int before = objects.Count;
            scenes[_name]();
            activeScene = new Scene { name = _name };
            Wake(objects.Skip(before).ToList());
            EndOfFrame();
            SceneManager.Loaded(activeScene);
        }

        /// <summary>
        /// One frame: Start on behaviours not yet started, Update, due invokes and coroutines, then
        /// the destroys and the scene load that are due.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Behaviours().Where(m => !m.started).ToList())
            {
                if (m && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (MonoBehaviour m in Behaviours().ToList())
            {
                if (m && m.isActiveAndEnabled)
                {
                    Call(m, "Update");
                }
            }
            timers.RemoveAll(t => !t.owner);
            foreach (Timer t in timers.Where(t => t.next <= Time.time && t.owner.isActiveAndEnabled).ToList())
            {
                t.next += t.rate;
                Call(t.owner, t.method);
            }
            routines.RemoveAll(r => !r.owner);
            foreach (Routine r in routines.ToList())
            {
                if (r.owner && r.owner.gameObject.activeInHierarchy && r.frame < frameCount && r.until <= Time.time && (r.download == null || r.download.Wait()))
                {
                    Resume(r);
                }
            }
            EndOfFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float _seconds)
        {
            for (int i = Mathf.RoundToInt(_seconds / Step); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// A touch at a world point: OnMouseDown on the object whose enabled collider is there.
        /// </summary>
        public static bool Tap(Vector2 _point)
        {
            // The first matching object in list order takes the tap, with none of the raycast that
            // Unity uses for OnMouseDown.
            GameObject hit = objects.FirstOrDefault(o => o.activeInHierarchy && o.components.OfType<BoxCollider2D>().Any(b => b.enabled && b.Distance(_point) == 0f));
            hit?.SendMessage("OnMouseDown");
            return hit != null;
        }

        internal static IEnumerable<GameObject> Tree(GameObject _go) =>
            new[] { _go }.Concat(_go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        private static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>());

        internal static void Wake(List<GameObject> _objects)
        {
            foreach (GameObject go in _objects.Where(o => o.activeInHierarchy && !o.asset))
            {
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
                {
                    m.awoken = true;
                    Call(m, "Awake");
                    if (m.enabled)
                    {
                        Call(m, "OnEnable");
                    }
                }
            }
        }

        internal static void Call(MonoBehaviour _target, string _method)
        {
            Type type = _target.GetType();
            if (!methods.TryGetValue((type, _method), out MethodInfo info))
            {
                info = type.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                methods[(type, _method)] = info;
            }
            try
            {
                info?.Invoke(_target, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a message is logged and the loop goes on.
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Copies a whole object tree: new components with the field values copied, and references
        /// inside the tree pointing at the copies. The copy then wakes.
        /// </summary>
        internal static GameObject Copy(GameObject _original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Clone(_original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object copy))
                        {
                            f.SetValue(c, copy);
                        }
                        else if (f.GetValue(c) is Object[] array)
                        {
                            Array copies = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
                            for (int i = 0; i < array.Length; i++)
                            {
                                copies.SetValue(array[i] != null && map.TryGetValue(array[i], out Object e) ? e : array[i], i);
                            }
                            f.SetValue(c, copies);
                        }
                    }
                }
            }
            Wake(Tree(root).ToList());
            return root;
        }

        private static GameObject Clone(GameObject _original, Transform _parent, Dictionary<Object, Object> _map)
        {
            GameObject go = new GameObject(_original.name) { layer = _original.layer, activeSelf = _original.activeSelf };
            _map[_original] = go;
            _map[_original.transform] = go.transform;
            go.transform.localPosition = _original.transform.localPosition;
            go.transform.localRotation = _original.transform.localRotation;
            go.transform.SetParent(_parent, false);
            foreach (Component c in _original.components.Where(c => c is not Transform))
            {
                // Fields are copied by MemberwiseClone, private and non-serialized ones included,
                // so non-Object references such as lists stay shared with the original. Unity's
                // Instantiate copies only serialized data.
                Component copy = (Component)c.Clone();
                copy.gameObject = go;
                copy.Cloned();
                go.components.Add(copy);
                _map[c] = copy;
            }
            foreach (Transform child in _original.transform.children)
            {
                Clone(child.gameObject, go.transform, _map);
            }
            return go;
        }

        internal static void Destroy(Object _obj, float _delay) => dying.Add((_obj, Time.time + _delay));

        private static void EndOfFrame()
        {
            foreach (var d in dying.Where(d => d.at <= Time.time).ToList())
            {
                dying.Remove(d);
                // Only GameObjects can be destroyed here: a component passed to Destroy fails this
                // cast, whereas Unity removes just that component.
                Kill((GameObject)d.obj);
            }
        }

        private static void Kill(GameObject _go)
        {
            if (_go.destroyed)
            {
                return;
            }
            foreach (GameObject go in Tree(_go).ToList())
            {
                // Destruction sends OnDisable but never OnDestroy, which Unity also sends.
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled))
                {
                    Call(m, "OnDisable");
                }
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
            _go.transform.SetParent(null, false);
        }

        internal static void StartCoroutine(MonoBehaviour _owner, IEnumerator _body)
        {
            Routine r = new Routine { owner = _owner, body = _body };
            routines.Add(r);
            Resume(r);
        }

        private static void Resume(Routine _r)
        {
            _r.download = null;
            _r.frame = frameCount;
            if (!_r.body.MoveNext())
            {
                routines.Remove(_r);
                return;
            }
            _r.until = _r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            _r.download = _r.body.Current as WWW;
        }
    }
}
