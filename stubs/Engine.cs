// Stand-in for Unity (UnityEngine): the host's frame loop, messages sent by name to active objects, and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        // One frame of Time.deltaTime: Awake, Start, FixedUpdate, the physics step, Update, OnGUI.
        public static void Step() {
            GUI.drawn.Clear();
            Gizmos.drawn.Clear();
            List<MonoBehaviour> frame = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            // Unity calls Awake as soon as a component is added to an active object; here it waits
            // for the next Step, and components added during a Step wait for the one after.
            foreach (MonoBehaviour b in frame.Where(b => !b.awoken).ToList()) {
                if (b.gameObject.activeInHierarchy) {
                    b.awoken = true;
                    Messages.Call(b, "Awake", Messages.None);
                }
            }
            foreach (MonoBehaviour b in frame.Where(b => !b.started).ToList()) {
                if (b.gameObject.activeInHierarchy) {
                    b.started = true;
                    Messages.Call(b, "Start", Messages.None);
                }
            }
            // FixedUpdate runs exactly once per Step here, whereas Unity runs it as many times as
            // fixed steps fit into the frame, which can be none or several.
            Run(frame, "FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Run(frame, "Update");
            // Called once here, whereas Unity may call OnGUI several times a frame, once per GUI
            // event.
            Run(frame, "OnGUI");
        }

        static void Run(List<MonoBehaviour> frame, string method) {
            foreach (MonoBehaviour b in frame) {
                if (b.started && b.gameObject.activeInHierarchy) {
                    Messages.Call(b, method, Messages.None);
                }
            }
        }

        // Drops every object.
        public static void Clear() {
            foreach (GameObject g in objects) {
                g.gone = true;
            }
            objects.Clear();
        }
    }

    static class Messages {
        internal static readonly object None = new object();
        static readonly Dictionary<(Type, string), MethodInfo[]> found = new Dictionary<(Type, string), MethodInfo[]>();

        // The overloads on the most derived class that declares the method, whatever their access.
        static MethodInfo[] Lookup(Type type, string name) {
            if (!found.TryGetValue((type, name), out MethodInfo[] methods)) {
                methods = new MethodInfo[0];
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && methods.Length == 0; t = t.BaseType) {
                    methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                }
                found[(type, name)] = methods;
            }
            return methods;
        }

        internal static bool Call(Component c, string name, object value) {
            MethodInfo[] methods = Lookup(c.GetType(), name);
            MethodInfo withArg = methods.FirstOrDefault(m => m.GetParameters().Length == 1
                && (value == None || value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            MethodInfo plain = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            MethodInfo chosen = value == None ? plain ?? withArg : withArg ?? plain;
            if (chosen == null) {
                return false;
            }
            object[] args = new object[0];
            if (chosen.GetParameters().Length == 1) {
                Type p = chosen.GetParameters()[0].ParameterType;
                args = new[] { value != None ? value : p.IsValueType ? Activator.CreateInstance(p) : null };
            }
            chosen.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options) {
            bool received = false;
            foreach (GameObject g in targets.ToList().Where(g => g.activeInHierarchy)) {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
                    received |= Call(b, name, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }
    }

    // Copies an object and its children; references inside the copied hierarchy point at their copies.
    static class Copier {
        internal static GameObject Copy(GameObject original) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Clone(original, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
                if (pair.Key is Component from) {
                    // Only public fields that are not readonly are copied. Unity's Instantiate
                    // also copies private fields marked SerializeField and gives serializable
                    // plain objects their own copies; here those objects stay shared.
                    foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                        if (!f.IsInitOnly) {
                            f.SetValue(pair.Value, Map(f.GetValue(from), map));
                        }
                    }
                }
            }
            return root;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
            GameObject copy = new GameObject(original.name);
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                map[c] = copy.AddComponent(c.GetType(), false);
            }
            foreach (Transform child in original.transform.children) {
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map) {
            if (value is Object o && map.TryGetValue(o, out Object copy)) {
                return copy;
            }
            if (value is Array array) {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) {
                    copied.SetValue(Map(array.GetValue(i), map), i);
                }
                return copied;
            }
            if (value is IList list && value.GetType().IsGenericType) {
                IList copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) {
                    copied.Add(Map(item, map));
                }
                return copied;
            }
            return value;
        }

        internal static T Pick<T>(T original, GameObject copy) where T : Object {
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components.First(c => c.GetType() == original.GetType());
        }
    }
}
