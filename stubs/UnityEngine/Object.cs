// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour with their lifecycle messages. Plain: it lets the game's code run; it is no engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;
        private static int _nextId;
        private readonly int _id = ++_nextId;

        public virtual string name
        {
            get => _name ?? "";
            set => _name = value;
        }

        public override string ToString() => $"{name} ({GetType().FullName})";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;

        public override int GetHashCode() => _id;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
            {
                return;
            }
            FrameLoop.ScheduleDestroy(obj, t);
        }

        internal virtual void DestroyNow()
        {
            _destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.All())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T g)
                {
                    found.Add(g);
                }
                found.AddRange(go.GetComponents<Component>().OfType<T>());
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);
    }

    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> _all = new List<GameObject>();
        private readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        /// <summary>Stand-in only: a placeholder answers GetComponent for any engine component with a blank one.</summary>
        public bool isPlaceholder;

        /// <summary>
        /// The tag is a plain field that accepts any string. Unity's tag setter throws for a tag
        /// that is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _all.Add(this);
            AddComponent<Transform>();
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal static List<GameObject> All() => _all.Where(g => !g._destroyed).ToList();

        public Transform transform => (Transform)_components[0];

        public GameObject gameObject => this;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !_destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive)
            {
                PropagateActivation(isActive);
            }
        }

        internal void PropagateActivation(bool active)
        {
            if (active)
            {
                foreach (Component c in _components.ToList())
                {
                    if (c is Behaviour b)
                    {
                        b.Activate();
                    }
                }
            }
            else
            {
                foreach (Component c in _components.ToList())
                {
                    if (c is Behaviour b)
                    {
                        b.Deactivate();
                    }
                }
            }
            foreach (Transform child in transform.Children())
            {
                if (child.gameObject._activeSelf)
                {
                    child.gameObject.PropagateActivation(active);
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type) && _components.Count > 0)
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            return Attach(c, true);
        }

        internal Component Attach(Component c, bool initialise)
        {
            c._gameObject = this;
            if (initialise)
            {
                Serialization.InitialiseFields(c);
            }
            if (c is Transform && _components.Count > 0 && _components[0] is Transform)
            {
                return _components[0];
            }
            if (c is Transform)
            {
                _components.Insert(0, c);
            }
            else
            {
                _components.Add(c);
            }
            if (c is Behaviour b && activeInHierarchy)
            {
                b.Activate();
            }
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            t._gameObject = this;
            transform.MoveTo(t);
            _components[0]._destroyed = true;
            _components[0] = t;
        }

        internal void RemoveComponent(Component c) => _components.Remove(c);

        internal IReadOnlyList<Component> Components => _components;

        public T GetComponent<T>()
        {
            object found = GetComponent(typeof(T));
            return found == null ? default : (T)found;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed)
                {
                    return c;
                }
            }
            // Only non-abstract component types from the same assembly as GameObject qualify. The
            // blank component goes through AddComponent, so it is attached and, on an active
            // object, awoken and enabled at once. Unity's GetComponent only searches and returns
            // null when nothing matches.
            if (isPlaceholder && typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract)
            {
                return AddComponent(type);
            }
            return null;
        }

        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy)
            {
                return found.ToArray();
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.Children())
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        /// <summary>
        /// No receiver is required here: a name that no MonoBehaviour handles is skipped silently,
        /// where Unity logs an error by default. Messages also reach the MonoBehaviours of an
        /// inactive object here, while Unity sends no messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in _components.ToList())
            {
                if (c is MonoBehaviour mb && !c._destroyed)
                {
                    Messages.Send(mb, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.TrimStart('/').Split('/', 2);
                GameObject root = _all.FirstOrDefault(g => !g._destroyed && g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                Transform t = root?.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return _all.FirstOrDefault(g => !g._destroyed && g.name == name && g.activeInHierarchy);
        }

        internal override void DestroyNow()
        {
            if (_destroyed)
            {
                return;
            }
            foreach (Transform child in transform.Children())
            {
                child.gameObject.DestroyNow();
            }
            if (activeInHierarchy)
            {
                foreach (Component c in _components.ToList())
                {
                    if (c is Behaviour b)
                    {
                        b.Deactivate();
                    }
                }
            }
            foreach (Component c in _components.ToList())
            {
                if (c is MonoBehaviour mb && mb._awoken)
                {
                    Messages.Send(mb, "OnDestroy", null);
                }
                c._destroyed = true;
            }
            transform.parent?.RemoveChild(transform);
            base.DestroyNow();
            _all.Remove(this);
        }

        /// <summary>Stand-in only: destroys the objects of the scene that is left (what a scene load does).</summary>
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in _all.ToList())
            {
                if (!go._destroyed && go.transform.parent == null)
                {
                    go.DestroyNow();
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject?.transform;

        public override string name
        {
            get => _gameObject?.name ?? base.name;
            set
            {
                if (_gameObject != null)
                {
                    _gameObject.name = value;
                }
            }
        }

        public string tag
        {
            get => _gameObject.tag;
            set => _gameObject.tag = value;
        }

        public bool CompareTag(string value) => _gameObject.CompareTag(value);

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => _gameObject.GetComponent(type);

        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null) => _gameObject.SendMessage(methodName, value);

        internal override void DestroyNow()
        {
            // Destroying a Transform here destroys its whole GameObject. Unity refuses to destroy
            // a Transform component and logs an error instead.
            if (this is Transform)
            {
                _gameObject.DestroyNow();
                return;
            }
            if (_destroyed)
            {
                return;
            }
            if (this is Behaviour b)
            {
                b.Deactivate();
            }
            if (this is MonoBehaviour mb && mb._awoken)
            {
                Messages.Send(mb, "OnDestroy", null);
            }
            base.DestroyNow();
            _gameObject.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken;
        internal bool _isEnabledNow;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (_gameObject != null && _gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Activate();
                    }
                    else if (_isEnabledNow)
                    {
                        _isEnabledNow = false;
                        OnBecameDisabled();
                    }
                }
            }
        }

        public bool isActiveAndEnabled => _isEnabledNow;

        internal void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                OnAwake();
                if (_destroyed || !_gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (_enabled && !_isEnabledNow)
            {
                _isEnabledNow = true;
                OnBecameEnabled();
            }
        }

        internal void Deactivate()
        {
            if (_isEnabledNow)
            {
                _isEnabledNow = false;
                OnBecameDisabled();
            }
            OnObjectDeactivated();
        }

        internal virtual void OnAwake()
        {
        }

        internal virtual void OnBecameEnabled()
        {
        }

        internal virtual void OnBecameDisabled()
        {
        }

        internal virtual void OnObjectDeactivated()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal readonly List<(string method, float time)> _invokes = new List<(string, float)>();

        internal override void OnAwake()
        {
            FrameLoop.Register(this);
            Messages.Send(this, "Awake", null);
        }

        internal override void OnBecameEnabled() => Messages.Send(this, "OnEnable", null);

        internal override void OnBecameDisabled() => Messages.Send(this, "OnDisable", null);

        internal override void OnObjectDeactivated()
        {
            StopAllCoroutines();
            _invokes.Clear();
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            StopAllCoroutines();
            _invokes.Clear();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (_gameObject == null || !_gameObject.activeInHierarchy || _destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            _coroutines.Add(co);
            co.Step(FramePhase.Immediate);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
                _coroutines.Remove(routine);
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in _coroutines.Where(c => c.Routine == routine).ToList())
            {
                StopCoroutine(co);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToList())
            {
                co.Stop();
            }
            _coroutines.Clear();
        }

        public void Invoke(string methodName, float time) => _invokes.Add((methodName, Time.time + time));

        internal void RunInvokes()
        {
            for (int i = 0; i < _invokes.Count; i++)
            {
                var inv = _invokes[i];
                if (inv.time > Time.time)
                {
                    continue;
                }
                _invokes.RemoveAt(i--);
                Messages.Send(this, inv.method, null);
                if (_destroyed)
                {
                    return;
                }
            }
        }
    }

    /// <summary>Calls a component's message methods by name, as the engine does.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (!_cache.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                        .OrderBy(x => x.GetParameters().Length)
                        .FirstOrDefault();
                }
                _cache[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // The engine logs an exception thrown by a message and goes on with the frame.
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && target.gameObject != null && target.gameObject.activeInHierarchy)
            {
                target.StartCoroutine(routine);
            }
        }
    }
}
