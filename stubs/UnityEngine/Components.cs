// Stand-in for Unity (UnityEngine): the built-in components the scripts call. Nothing is rendered,
// played or simulated; raycasts test the scene's sphere colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>
        /// The screen size, set by the host.
        /// </summary>
        public int pixelWidth { get; set; } = 1280;
        public int pixelHeight { get; set; } = 720;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = { new Material() };
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();

        public int positionCount
        {
            get { return positions.Count; }
            set { SetVertexCount(value); }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it sets the line's start and end width.
        /// </summary>
        public void SetWidth(float start, float end)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }

        public void SetVertexCount(int count)
        {
            while (positions.Count > count)
            {
                positions.RemoveAt(positions.Count - 1);
            }
            while (positions.Count < count)
            {
                positions.Add(Vector3.zero);
            }
        }

        public void SetPositions(Vector3[] points)
        {
            for (int i = 0; i < points.Length && i < positions.Count; i++)
            {
                positions[i] = points[i];
            }
        }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public class Collider : Component
    {
        /// <summary>
        /// A zero-size box at the transform's position in this stub, unlike Unity, whose bounds
        /// enclose the collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public bool isTrigger { get; set; }

        internal Vector3 worldCenter
        {
            get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center); }
        }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public override Bounds bounds { get { return new Bounds(worldCenter, Vector3.one * (2 * worldRadius)); } }
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// Ignores the force in this stub; Unity applies it to the body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Every sphere collider the ray enters, hit at its entry point; one that holds the origin is
        /// not hit.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>())
            {
                Vector3 toCenter = sphere.worldCenter - origin;
                float along = Vector3.Dot(toCenter, dir);
                float r = sphere.worldRadius;
                float gap = r * r - (Vector3.Dot(toCenter, toCenter) - along * along);
                if (gap < 0)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(gap);
                if (distance >= 0)
                {
                    hits.Add(new RaycastHit { collider = sphere, point = origin + dir * distance });
                }
            }
            return hits.ToArray();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays no sound, and isPlaying stays true once set, while Unity's turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class ParticleSystem : Component
    {
    }
}
