// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, tags, layers, Find and messages.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal SceneData m_Scene;          // only meaningful on roots; null = not in a scene (a template)
        private RectTransform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, World.SceneForNewObject) { }

        internal GameObject(string name, SceneData scene)
        {
            this.name = name;
            // In this stub every new object gets a RectTransform, while in Unity a new GameObject
            // gets a plain Transform and only UI objects carry a RectTransform.
            m_Transform = new RectTransform();
            m_Transform.gameObject = this;
            m_Components.Add(m_Transform);
            m_Scene = scene;
            if (scene != null) scene.roots.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        /// <summary>
        /// In this stub any string is accepted as a tag, while Unity throws when the tag is not
        /// defined in the project's Tag Manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// In this stub any int is stored, while Unity accepts only layers 0 to 31 and reports an
        /// error for anything else.
        /// </summary>
        public int layer { get; set; }

        public Scene scene => new Scene(Root.m_Scene);

        internal GameObject Root
        {
            get
            {
                Transform t = m_Transform;
                while (t.parent != null) t = t.parent;
                return t.gameObject;
            }
        }

        // In a loaded scene (not a template); only such objects run their scripts.
        internal bool IsLive => !m_Destroyed && Root.m_Scene != null;

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Lifecycle.ActiveChanged(this, now);
        }

        // --- Components ----------------------------------------------------

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => World.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public T[] GetComponents<T>() => Cast<T>(Collect(typeof(T), false, false, true));

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> all = Collect(type, true, includeInactive, false);
            return all.Count > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), true, includeInactive, true));

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Collect(type, true, includeInactive, true).ToArray();

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            Component[] all = GetComponentsInParent(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                GameObject go = t.gameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        // Self first, then children depth first. Inactive objects are skipped unless asked.
        private List<Component> Collect(Type type, bool children, bool includeInactive, bool all)
        {
            var result = new List<Component>();
            CollectInto(this, type, children, includeInactive, all, result);
            return result;
        }

        private static void CollectInto(GameObject go, Type type, bool children, bool includeInactive, bool all, List<Component> result)
        {
            if (children && !includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
            {
                if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                result.Add(c);
                if (!all) return;
            }
            if (!children) return;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInto(child.gameObject, type, true, includeInactive, all, result);
                if (!all && result.Count > 0) return;
            }
        }

        private static T[] Cast<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        // --- Messages ------------------------------------------------------

        public void SendMessage(string methodName) => Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, null, false, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);

        /// <summary>
        /// In this stub only the overload with options exists, while Unity also has
        /// BroadcastMessage with just a name and with a parameter value.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Messages.Broadcast(this, methodName, null, false, options);

        public void SendMessageUpwards(string methodName) => Messages.Upwards(this, methodName, null, false, SendMessageOptions.RequireReceiver);

        // --- Find ----------------------------------------------------------

        public static GameObject Find(string name) => World.FindByName(name);

        /// <summary>
        /// In this stub an undefined tag simply gives null, while Unity throws a UnityException for
        /// a tag that is not defined in the Tag Manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.AllInScenes())
                if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
