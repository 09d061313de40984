// Stand-in for Unity's physics (part of the engine stand-in): bodies move by their velocity over a
// flat ground at y = 0, colliders are boxes around their objects, and overlaps send trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        /// <summary>
        /// Velocity changes at once by force times deltaTime, as if the mass were 1; Unity divides
        /// by the body's mass and applies the force at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 Half => Vector3.one * 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Half => Vector3.Scale(size, transform.localScale) * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Half => Vector3.one * radius;
    }

    public class WheelCollider : Collider
    {
        public float steerAngle;
        public float motorTorque;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Half => new Vector3(radius, height / 2, radius);
        /// <summary>
        /// Grounded only means y is at most 0.001, and Move stops only at y = 0; Unity's controller
        /// is blocked by colliders and is grounded when its last Move touched something below.
        /// </summary>
        public bool isGrounded => transform.position.y <= 0.001f;

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }
    }

    internal static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            var live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
            foreach (var rb in live.SelectMany(g => g.components).OfType<Rigidbody>().ToArray())
            {
                if (rb.useGravity) rb.velocity.y -= 9.81f * Time.deltaTime;
                Vector3 p = rb.transform.position + rb.velocity * Time.deltaTime;
                if (p.y < 0)
                {
                    p.y = 0;
                    if (rb.velocity.y < 0) rb.velocity.y = 0;
                }
                rb.transform.position = p;
            }
            var cols = live.SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed)
                .Select(c => (c, body: c.attachedRigidbody)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (Pairs(cols[i], cols[j])) now.Add((cols[i].c, cols[j].c));
            var before = touching;
            touching = now;
            foreach (var (a, b) in before.Where(p => !now.Contains(p)))
            {
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            foreach (var (a, b) in now)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Tell(a, message, b);
                Tell(b, message, a);
            }
        }

        static bool Pairs((Collider c, Rigidbody body) one, (Collider c, Rigidbody body) two)
        {
            var (a, ra) = one;
            var (b, rb) = two;
            if (!a.isTrigger && !b.isTrigger) return false;
            if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) return false;
            if (ra != null && ra == rb) return false;
            Vector3 d = a.transform.position - b.transform.position, ha = a.Half, hb = b.Half;
            return Mathf.Abs(d.x) < ha.x + hb.x && Mathf.Abs(d.y) < ha.y + hb.y && Mathf.Abs(d.z) < ha.z + hb.z;
        }

        static void Tell(Collider c, string message, Collider other)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (Engine.Live(b)) Engine.Call(b, message, other);
        }
    }
}
