// Stand-in for the Unity engine (not the real engine): Transform, the first component of every
// GameObject. It holds the hierarchy (parent and ordered children) and the local position, rotation
// and scale; world position and rotation are computed through the parents. Setting parent keeps the
// world position, rotation and scale (Unity's worldPositionStays). Find and the legacy FindChild
// take a "a/b/c" path over children, inactive ones included.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Transform parent
        {
            get => parentT;
            set
            {
                if (ReferenceEquals(value, parentT))
                    return;
                for (Transform t = value; t != null; t = t.parentT)
                {
                    if (ReferenceEquals(t, this))
                    {
                        Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                        return;
                    }
                }
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                bool wasActive = gameObject.activeInHierarchy;
                parentT?.children.Remove(this);
                parentT = value;
                parentT?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                localScale = value == null ? worldScale : Divide(worldScale, value.lossyScale);
                if (wasActive != gameObject.activeInHierarchy)
                    Engine.Notify(gameObject, !wasActive);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(child => child.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public Transform FindChild(string path) => Find(path);   // legacy (Unity 4)

        // By index, like Unity: children added or removed during the loop shift what comes next.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentT == null ? inParent : parentT.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentT == null ? point : parentT.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotation) * (inParent - localPosition), localScale);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        // Rotations in local space.
        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        // Component-wise division that leaves an axis alone where the divisor is zero.
        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
    }
}
