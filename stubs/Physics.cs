// Stand-in for Unity (UnityEngine): axis-aligned box colliders, raycasts, and rigid bodies that fall, rest and touch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// The box stays axis-aligned whatever the transform's rotation, unlike Unity's BoxCollider,
    /// which turns with its object.
    /// </summary>
    public class BoxCollider : Component {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => Centre - Half;
        internal Vector3 Max => Centre + Half;
        Vector3 Centre => transform.TransformPoint(center);

        Vector3 Half {
            get {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Touches(BoxCollider other) {
            const float eps = 1e-3f;
            return Min.x <= other.Max.x + eps && other.Min.x <= Max.x + eps
                && Min.y <= other.Max.y + eps && other.Min.y <= Max.y + eps
                && Min.z <= other.Max.z + eps && other.Min.z <= Max.z + eps;
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public float drag;

        // A force over one physics step.
        public void AddForce(Vector3 force) {
            velocity += force / mass * Time.deltaTime;
        }
    }

    public class Collision {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics {
        static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders() {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).ToList();
        }

        // True when the ray meets a collider on a layer in the mask within maxDistance; a box the ray starts inside does not count.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Colliders()) {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) {
                    continue;
                }
                float near = 0;
                float far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3 && near <= far; axis++) {
                    float o = Axis(origin, axis), v = Axis(d, axis), lo = Axis(box.Min, axis), hi = Axis(box.Max, axis);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(v) < 1e-9f) {
                        if (o < lo || o > hi) {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && !inside) {
                    return true;
                }
            }
            return false;
        }

        static float Axis(Vector3 v, int axis) {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        // Gravity, drag, motion, resting on what a body comes down onto or has sunk into from above, then OnCollisionEnter once per new contact.
        internal static void Simulate(float step) {
            List<BoxCollider> colliders = Colliders();
            List<Rigidbody> bodies = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList();
            foreach (Rigidbody body in bodies) {
                if (body.useGravity) {
                    body.velocity += new Vector3(0, -9.81f, 0) * step;
                }
                body.velocity *= Math.Max(0, 1 - body.drag * step);
                BoxCollider own = body.GetComponent<BoxCollider>();
                float bottom = own != null ? own.Min.y : body.transform.position.y;
                body.transform.position += body.velocity * step;
                if (own == null || body.velocity.y >= 0) {
                    continue;
                }
                foreach (BoxCollider other in colliders.Where(c => c.gameObject != body.gameObject)) {
                    bool over = own.Min.x < other.Max.x && other.Min.x < own.Max.x && own.Min.z < other.Max.z && other.Min.z < own.Max.z;
                    // A box sunk into the top by less than it overlaps sideways is pushed back out upward.
                    float sunk = other.Max.y - own.Min.y;
                    bool shallow = sunk < Math.Min(own.Max.x, other.Max.x) - Math.Max(own.Min.x, other.Min.x)
                        && sunk < Math.Min(own.Max.z, other.Max.z) - Math.Max(own.Min.z, other.Min.z);
                    if (over && (bottom >= other.Max.y - 1e-3f || shallow) && sunk > 0) {
                        body.transform.position += new Vector3(0, sunk, 0);
                        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    }
                }
            }
            foreach (Rigidbody body in bodies) {
                BoxCollider own = body.GetComponent<BoxCollider>();
                if (own == null || !body.gameObject.activeInHierarchy) {
                    continue;
                }
                foreach (BoxCollider other in colliders.Where(c => c.gameObject != body.gameObject)) {
                    if (!own.Touches(other)) {
                        contacts.Remove((own, other));
                    } else if (contacts.Add((own, other))) {
                        // Only the body's own object hears of the contact; Unity sends
                        // OnCollisionEnter to both objects, and also sends stay and exit messages,
                        // which this stub never does.
                        body.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject }, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
