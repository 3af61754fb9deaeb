/*
 * Stand-in for Unity's physics and camera, kept plain: sphere colliders, kinematic or simple
 * bodies, raycasts against spheres, trigger enter messages, and a perspective camera on a fixed
 * 800x600 screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        private float Scale => Math.Max(Math.Abs(transform.localScale.x), Math.Max(Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)));

        internal Vector3 WorldCenter => transform.position + transform.rotation * (center * Scale);

        internal float WorldRadius => radius * Scale;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity += force * Time.fixedDeltaTime;
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        private static List<SphereCollider> Colliders()
        {
            return EngineHost.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<SphereCollider>().Where(c => c.enabled).ToList();
        }

        /// <summary>The nearest sphere on a layer of the mask that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (SphereCollider sphere in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 toCenter = sphere.WorldCenter - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float offCenter2 = Vector3.Dot(toCenter, toCenter) - along * along, r2 = sphere.WorldRadius * sphere.WorldRadius;
                if (offCenter2 > r2)
                {
                    continue;
                }
                // When the ray starts inside a sphere, the far crossing is taken and that sphere
                // still counts as hit, unlike Unity, whose raycasts do not detect a collider that
                // contains the ray's origin.
                float half = MathF.Sqrt(r2 - offCenter2), distance = along - half >= 0 ? along - half : along + half;
                if (distance >= 0 && distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = sphere, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Moves free bodies, then sends OnTriggerEnter for each body that starts to overlap a trigger.</summary>
        internal static void Step()
        {
            List<SphereCollider> colliders = Colliders();
            // Free bodies only fall and drift here: nothing keeps non-trigger colliders from
            // passing through each other, unlike Unity, which resolves such contacts. Only enter
            // messages follow, with no OnTriggerStay or OnTriggerExit as Unity sends.
            foreach (Rigidbody body in colliders.Select(c => c.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic).Distinct())
            {
                body.velocity += (body.useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero) * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (SphereCollider body in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                foreach (SphereCollider trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (Vector3.Distance(body.WorldCenter, trigger.WorldCenter) < body.WorldRadius + trigger.WorldRadius)
                    {
                        now.Add((body, trigger));
                    }
                }
            }
            foreach ((Collider body, Collider trigger) in now.Except(overlaps).ToList())
            {
                Send(body.gameObject, trigger);
                Send(trigger.gameObject, body);
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        private static void Send(GameObject go, Collider other)
        {
            // Only enabled behaviours get the message in this stub, whereas Unity also sends
            // trigger events to disabled MonoBehaviours.
            foreach (Behaviour behaviour in go.components.OfType<Behaviour>().Where(b => b.enabled).ToList())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    EngineHost.Send(behaviour, "OnTriggerEnter", other);
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        private float HalfHeight => MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        private float Aspect => (float)Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            Vector3 local = new Vector3((viewport.x - 0.5f) * 2 * HalfHeight * Aspect, (viewport.y - 0.5f) * 2 * HalfHeight, 1) * viewport.z;
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 local = new Vector3((screen.x / Screen.width - 0.5f) * 2 * HalfHeight * Aspect, (screen.y / Screen.height - 0.5f) * 2 * HalfHeight, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (local.z * HalfHeight * Aspect) / 2 + 0.5f) * Screen.width,
                (local.y / (local.z * HalfHeight) / 2 + 0.5f) * Screen.height, local.z);
        }
    }
}
