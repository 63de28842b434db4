// Stand-in for UnityEngine.GameObject (the engine's scene object): components, tags, layers,
// activity, messages and lookup by name or tag over the live scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keepOnLoad;
        private bool activeSelf = true;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Host.Register(this);
            AddComponent(typeof(Transform));
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (activeSelf == value) return;
                activeSelf = value;
                Host.ActiveChanged(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
        public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
        public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
        public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
        public GUIText guiText { get { return GetComponent(typeof(GUIText)) as GUIText; } }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            Host.ComponentAdded(c);
            return c;
        }

        public Component AddComponent(string className)
        {
            return AddComponent(Host.FindType(className));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponent(typeof(T)) as T;
        }

        public Component[] GetComponents(Type type)
        {
            return ToTypedArray(type, components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentsInChildren(type).FirstOrDefault();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            return ToTypedArray(type, found);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return (T[])GetComponentsInChildren(typeof(T), includeInactive);
        }

        private void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !active) return;
            found.AddRange(components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            foreach (Transform child in transform) child.gameObject.Collect(type, includeInactive, found);
        }

        /// <summary>Stand-in convenience: the first component of the type on this object or a parent.</summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        private static Component[] ToTypedArray(Type type, IEnumerable<Component> items)
        {
            Component[] list = items.ToArray();
            if (!typeof(Component).IsAssignableFrom(type)) type = typeof(Component);
            var array = (Component[])Array.CreateInstance(type, list.Length);
            Array.Copy(list, array, list.Length);
            return array;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver && active)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= t.gameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = Broadcast(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
        }

        private bool Broadcast(string methodName, object value)
        {
            bool received = Deliver(methodName, value);
            foreach (Transform child in transform) received |= child.gameObject.Broadcast(methodName, value);
            return received;
        }

        /// <summary>Calls the named method of every script on this object, with the value, or
        /// without it when the method takes no parameter. Inactive objects get no messages.</summary>
        internal bool Deliver(string methodName, object value)
        {
            if (destroyed || !active) return false;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Host.Call(c as MonoBehaviour, m, value);
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Host.AllObjects())
                {
                    if (root.transform.parent != null || root.name != parts[0] || !root.active) continue;
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.active) return t.gameObject;
                }
                return null;
            }
            return Host.AllObjects().FirstOrDefault(go => go.active && go.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.AllObjects().FirstOrDefault(go => go.active && go.tag == tag);
        }

    }
}
