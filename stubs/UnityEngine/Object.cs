// Stand-in for the Unity engine (not the real engine): UnityEngine.Object, the base of GameObjects,
// Components and assets. It carries Unity's "destroyed equals null" comparison, Destroy (deferred
// to the end of the frame that Engine.Frame plays next, or the current one when called inside a
// frame), DestroyImmediate, and Instantiate, which copies a GameObject hierarchy with its
// components (each component a MemberwiseClone; references to objects inside the copied hierarchy,
// also inside arrays and List<T>, are pointed at the copies; other collections stay shared). The
// copy's root is named "<name>(Clone)", sits at the scene root and gets Awake/OnEnable if active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component component ? component.gameObject : original as GameObject;
            if (source == null)
            {
                // An asset such as a Mesh: its arrays are copied on every get and set, so sharing is safe.
                Object asset = (Object)original.MemberwiseClone();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (Object copy in map.Values)
                if (copy is Component c)
                    RemapFields(c, map);
            if (root.activeInHierarchy)
                Engine.Notify(root, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { layer = source.layer };
            copy.SetActiveSelf(source.activeSelf);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component c2 = (Component)c.MemberwiseClone();
                c2.go = copy;
                c2.destroyed = false;
                if (c2 is Transform t2)
                {
                    t2.parentT = null;
                    t2.children = new List<Transform>();
                }
                if (c2 is MonoBehaviour b2)
                {
                    b2.awoken = b2.started = false;
                    Engine.behaviours.Add(b2);
                }
                copy.components.Add(c2);
                map[c] = c2;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.parentT = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // Points the script's own fields (not the engine's) at the copies made in this Instantiate.
        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    object value = field.GetValue(c);
                    object copy = CopyValue(value, map);
                    if (!ReferenceEquals(value, copy))
                        field.SetValue(c, copy);
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object copy) ? copy : value;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array arrayCopy = (Array)array.Clone();
                for (int i = 0; i < arrayCopy.Length; i++)
                    arrayCopy.SetValue(CopyValue(arrayCopy.GetValue(i), map), i);
                return arrayCopy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(value.GetType(), list);
                for (int i = 0; i < listCopy.Count; i++)
                    listCopy[i] = CopyValue(listCopy[i], map);
                return listCopy;
            }
            return value;
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // Identity, as in Unity (== adds the destroyed-equals-null rule on top).
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
    }
}
