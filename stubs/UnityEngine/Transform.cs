// Stand-in for the Unity engine (UnityEngine): Transform, the position of a GameObject and its place in the hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; } = Vector3.zero;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        // Turns the forward axis toward the point: a turn about the up axis and a tilt.
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            // worldUp is ignored and the roll is always zero, as if worldUp were Vector3.up. Unity
            // turns the transform's up axis toward worldUp.
            Vector3 d = worldPosition - position;
            float yaw = (float)(System.Math.Atan2(d.x, d.z) * 180.0 / System.Math.PI);
            float pitch = (float)(-System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z)) * 180.0 / System.Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0f);
        }

        // Moves the transform along its own axes.
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        // Turns the transform by angle degrees around its own axis.
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>
        /// This is internal here but public in Unity. It is a plain product of the parents' scales,
        /// while Unity's lossyScale also accounts for rotated parents with non-uniform scale.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            Vector3 s = localScale;
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        // worldPositionStays keeps the world position, rotation and scale; otherwise the local ones are kept.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent))
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = m_GameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(worldScale.x / s.x, worldScale.y / s.y, worldScale.z / s.z);
            }
            if (wasActive != m_GameObject.activeInHierarchy)
            {
                PlayerLoop.ActiveChanged(m_GameObject, !wasActive);
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        // A child by name, or by a path of names such as "a/b"; inactive children are found too.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.m_Children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        // The children, as they are when the enumeration starts.
        public IEnumerator GetEnumerator()
        {
            // Unity's enumerator reads the live child list by index, so detaching children inside
            // the loop skips some of them. This snapshot visits every child present when the loop
            // starts.
            return m_Children.ToArray().GetEnumerator();
        }
    }
}
