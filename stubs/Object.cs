// Stand-in for Unity (UnityEngine): objects, components and the transform hierarchy. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here, so a destroyed object still tests true; Unity's
        /// bool conversion and == treat destroyed objects as null.
        /// </summary>
        public static implicit operator bool(Object o) {
            return !ReferenceEquals(o, null);
        }
        public static bool operator ==(Object a, Object b) {
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) {
            return !ReferenceEquals(a, b);
        }
        public override bool Equals(object o) {
            return ReferenceEquals(this, o);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        // The copy keeps the original's local position, rotation and scale, under parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            GameObject copy = Copier.Copy(ObjectOf(original));
            copy.transform.SetParent(parent, false);
            return Copier.Pick(original, copy);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = Copier.Copy(ObjectOf(original));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Copier.Pick(original, copy);
        }

        static GameObject ObjectOf(Object o) {
            return o as GameObject ?? ((Component)o).gameObject;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool gone;

        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type, bool withRequired = true) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (withRequired && c is TextMesh && GetComponent<Renderer>() == null) {
                AddComponent<Renderer>();
            }
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        // The object, then its parents.
        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) {
                    return found;
                }
            }
            return default(T);
        }

        // The object and its active descendants.
        public T[] GetComponentsInChildren<T>() {
            return ActiveTree().SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            Messages.Send(new[] { this }, methodName, Messages.None, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            Messages.Send(new[] { this }, methodName, value, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            Messages.Send(ActiveTree(), methodName, Messages.None, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            Messages.Send(ActiveTree(), methodName, value, options);
        }

        IEnumerable<GameObject> ActiveTree() {
            yield return this;
            foreach (Transform child in transform.children.ToArray()) {
                if (child.gameObject.activeSelf) {
                    foreach (GameObject g in child.gameObject.ActiveTree()) {
                        yield return g;
                    }
                }
            }
        }

        // Active objects only.
        public static GameObject Find(string name) {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInParent<T>() {
            return gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            return gameObject.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            gameObject.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            gameObject.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            gameObject.BroadcastMessage(methodName, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            gameObject.BroadcastMessage(methodName, value, options);
        }
    }

    public class MonoBehaviour : Component {
        internal bool awoken;
        internal bool started;
    }

    public sealed class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting it keeps the world position and rotation.
        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Only world position and rotation are kept; Unity's SetParent with worldPositionStays
        /// also adjusts the local scale to keep the world scale, which this stub leaves alone.
        /// </summary>
        internal void SetParent(Transform value, bool keepWorld) {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (keepWorld) {
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) {
            return children[index];
        }

        internal Vector3 TransformPoint(Vector3 p) {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        // About the local axes.
        public void Rotate(Vector3 eulers) {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
