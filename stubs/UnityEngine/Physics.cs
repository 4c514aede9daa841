// Stand-in for the Unity engine (not Unity's code): sphere colliders, rays, triggers, rigid bodies and the nav mesh agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter => transform.position + transform.rotation * center;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool freezeRotation;
        internal Vector3 _force;

        public void AddForce(Vector3 force) => _force += force;
    }

    public static class Physics
    {
        public const float Gravity = -9.81f, Friction = 6;
        internal static readonly HashSet<Tuple<SphereCollider, SphereCollider>> _overlaps = new HashSet<Tuple<SphereCollider, SphereCollider>>();

        // The nearest solid collider on the mask's layers that the ray meets from outside within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            // Triggers are never hit here, while Unity hits them by default, and -1 also takes in
            // the Ignore Raycast layer that Unity's default mask leaves out.
            foreach (SphereCollider c in Engine.Live<SphereCollider>().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 toCenter = c.worldCenter - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float rest = c.radius * c.radius - (toCenter.magnitude * toCenter.magnitude - along * along);
                if (toCenter.magnitude < c.radius || rest < 0)
                {
                    continue;
                }
                float t = along - (float)Math.Sqrt(rest);
                if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
                {
                    Vector3 point = ray.origin + ray.direction * t;
                    hitInfo = new RaycastHit { collider = c, point = point, normal = (point - c.worldCenter).normalized, distance = t };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -1) =>
            Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                bool pushed = body._force.x != 0 || body._force.z != 0;
                // Gravity always applies and the only surface is the plane y = 0, so bodies pass
                // through other colliders, unlike Unity.
                Vector3 v = body.velocity + body._force / body.mass * dt + Vector3.up * Gravity * dt;
                Vector3 p = body.transform.position + v * dt;
                body._force = Vector3.zero;
                if (p.y <= 0)
                {
                    p.y = 0;
                    v.y = Math.Max(v.y, 0);
                    Vector3 slide = new Vector3(v.x, 0, v.z);
                    if (!pushed && slide.magnitude > 0)
                    {
                        v -= slide.normalized * Math.Min(slide.magnitude, Friction * dt);
                    }
                }
                body.velocity = v;
                body.transform.position = p;
            }
            foreach (AI.NavMeshAgent agent in Engine.Live<AI.NavMeshAgent>())
            {
                agent.Walk(dt);
            }
            List<SphereCollider> colliders = Engine.Live<SphereCollider>();
            _overlaps.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    // Unity sends trigger messages only when one of the two objects has a
                    // Rigidbody; here any pair with a trigger gets them.
                    if (a.gameObject == b.gameObject || !a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    Tuple<SphereCollider, SphereCollider> pair = Tuple.Create(a, b);
                    bool touching = Vector3.Distance(a.worldCenter, b.worldCenter) < a.radius + b.radius;
                    if (touching ? _overlaps.Add(pair) : _overlaps.Remove(pair))
                    {
                        string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
                        Engine.SendToObject(a.gameObject, message, b);
                        Engine.SendToObject(b.gameObject, message, a);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight at the destination until it is within stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3? _destination;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            // Always true here; Unity returns false when the destination cannot be requested.
            return true;
        }

        internal void Walk(float dt)
        {
            if (_destination == null)
            {
                return;
            }
            Vector3 way = _destination.Value - transform.position;
            if (way.magnitude > stoppingDistance)
            {
                transform.position += way.normalized * Math.Min(speed * dt, way.magnitude - stoppingDistance);
            }
        }
    }
}
