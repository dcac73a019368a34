// Stand-in for Camera, Ray, RaycastHit, Physics and the colliders: real perspective projection on a 1920x1080 screen,
// raycasts against the colliders' world bounds; Render draws nothing and fills the target with the background colour.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? _aspect;

        public float fieldOfView { get; set; } = 60;
        const float nearClipPlane = 0.3f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture { get; set; }

        /// <summary>The enabled camera tagged MainCamera (the lowest depth first, as Unity takes the first).</summary>
        public static Camera main
        {
            get
            {
                Camera best = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.gameObject.tag == "MainCamera" && (best == null || c.depth < best.depth))
                    {
                        best = c;
                    }
                }
                return best;
            }
        }

        int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public float aspect
        {
            get { return _aspect ?? (float)pixelWidth / pixelHeight; }
            set { _aspect = value; }
        }

        /// <summary>A screen point (pixels, z in world units in front of the camera) to the world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float x = (position.x / pixelWidth * 2 - 1) * halfHeight * aspect;
            float y = (position.y / pixelHeight * 2 - 1) * halfHeight;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            position.z = nearClipPlane;
            Vector3 origin = ScreenToWorldPoint(position);
            return new Ray(origin, origin - transform.position);
        }

        public void Render()
        {
            if (targetTexture != null)
            {
                targetTexture.fill = backgroundColor;
            }
        }
    }

    public struct Ray
    {
        Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// This is always the collider's own transform, while Unity gives the attached rigidbody's
        /// transform when there is one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity);
        }

        /// <summary>The nearest collider whose world bounds the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            // Each collider is tested by the world-aligned box around its points, not by its
            // triangles, so a ray can hit an empty corner of a mesh's bounds where Unity's
            // MeshCollider would miss.
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float d;
                if (c.IntersectRay(ray, out d) && d <= maxDistance && (!found || d < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                    found = true;
                }
            }
            return found;
        }
    }

    public class Collider : Component
    {
        /// <summary>Where the ray enters the world box around the local points (slab test).</summary>
        internal bool IntersectRay(Ray ray, out float distance)
        {
            distance = 0;
            Vector3[] points = LocalPoints();
            if (points.Length == 0)
            {
                return false;
            }
            Vector3 min = transform.TransformPoint(points[0]);
            Vector3 max = min;
            foreach (Vector3 local in points)
            {
                Vector3 p = transform.TransformPoint(local);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i];
                float d = ray.direction[i];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min[i] || o > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - o) / d;
                float t2 = (max[i] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0)
            {
                return false;
            }
            // A ray that starts inside the box hits it at distance 0, while Unity's Raycast does
            // not detect colliders that contain its origin.
            distance = Math.Max(near, 0);
            return true;
        }

        internal virtual Vector3[] LocalPoints()
        {
            return new Vector3[0];
        }
    }

    public class MeshCollider : Collider
    {
        Mesh _sharedMesh;

        /// <summary>As in Unity, a mesh collider added beside a MeshFilter takes its mesh.</summary>
        public Mesh sharedMesh
        {
            get
            {
                if (_sharedMesh == null)
                {
                    MeshFilter filter = GetComponent<MeshFilter>();
                    _sharedMesh = filter != null ? filter.sharedMesh : null;
                }
                return _sharedMesh;
            }
            set { _sharedMesh = value; }
        }

        internal override Vector3[] LocalPoints()
        {
            return sharedMesh != null ? sharedMesh.vertices : new Vector3[0];
        }
    }
}
