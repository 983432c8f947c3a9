// Stand-in for the Unity engine (not the real engine): GameObject. Every GameObject gets a
// Transform as its first component and joins the scene (Engine.scene, in creation order) until it
// is destroyed. A prefab registered with Resources.Register is an asset: it counts as inactive, so it
// gets no messages and GameObject.Find does not see it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool activeSelfValue = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.scene.Add(this);
            if (withTransform)
                components.Add(new Transform { go = this });
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy =>
            !destroyed && !isAsset && activeSelfValue && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;                     // legacy (Unity 4)
        public Rigidbody rigidbody => GetComponent<Rigidbody>();     // legacy (Unity 4)

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy)
                Engine.Notify(this, !was);
        }

        internal void SetActiveSelf(bool value) => activeSelfValue = value;

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }

        // Self first, then the descendants depth first; active objects only.
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found) where T : Component
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components)
                if (c is T match)
                    found.Add(match);
            foreach (Transform child in transform.children)
                child.gameObject.CollectInChildren(found);
        }

        // Awake, then OnEnable, run at once when the object is active in the hierarchy.
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (activeInHierarchy)
                    b.Activate();
            }
            return c;
        }

        // An active object by name; a name with '/' is a path from a root object.
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            int slash = name.Contains('/') ? path.IndexOf('/') : -1;
            foreach (GameObject go in Engine.scene)
            {
                if (!name.Contains('/'))
                {
                    if (go.name == name && go.activeInHierarchy)
                        return go;
                    continue;
                }
                if (go.transform.parentT != null || go.name != (slash < 0 ? path : path.Substring(0, slash)))
                    continue;
                Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value);
    }
}
