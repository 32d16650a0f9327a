// Stand-in for the Unity engine: colliders as spheres, the overlap query, and a navigation mesh with no obstacles.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual float extent
        {
            get { return 0f; }
        }

        internal bool Overlaps(Vector3 centre, float radius)
        {
            return Vector3.Distance(transform.position, centre) < extent + radius;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float extent
        {
            get { return radius; }
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;

        internal override float extent
        {
            get { return radius; }
        }

        public void Move(Vector3 motion)
        {
            // Move here passes through every collider and returns nothing, while Unity's stops at
            // colliders and returns CollisionFlags.
            transform.position += motion;
        }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var hits = new List<Collider>();
            foreach (Collider collider in Engine.Colliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Overlaps(position, radius))
                {
                    hits.Add(collider);
                }
            }
            return hits.ToArray();
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];

        public void ClearCorners()
        {
            corners = new Vector3[0];
        }
    }

    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new Vector3[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
