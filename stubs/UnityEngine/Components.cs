// Stand-in for Unity's built-in components: Animator records the state it plays (no clips, so no animation
// events fire by themselves), Rigidbody holds its values (nothing is simulated), colliders are found by
// position, renderers, particles and sprites are placeholders (no art, no rendering here).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state = "";
        public float speed = 1;
        float playedAt;
        public void Play(string stateName) => Play(stateName, 0, 0);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            playedAt = Time.time - normalizedTime;
        }
        /// <summary>
        /// normalizedTime here counts seconds since Play, offset by the normalizedTime passed to
        /// Play. Unity instead returns the progress in clip cycles. The layer argument is ignored.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { normalizedTime = Time.time - playedAt };
    }
    public struct AnimatorStateInfo { public float normalizedTime; }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual bool Inside(Vector3 center, Vector3 halfExtents) =>
            System.Math.Abs(transform.position.x - center.x) <= halfExtents.x && System.Math.Abs(transform.position.y - center.y) <= halfExtents.y
            && System.Math.Abs(transform.position.z - center.z) <= halfExtents.z;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class SphereCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit { public Vector3 point; public float distance; }
    public struct RaycastHit2D { public Vector2 point; public float distance; }
    public struct Ray { public Vector3 origin, direction; }

    /// <summary>Finds the active colliders whose object lies inside the shape, on the mask's layers; rays find nothing.</summary>
    public static class Physics
    {
        static IEnumerable<Collider> All(int mask) => Runtime.roots.ToList().SelectMany(r => r.GetComponentsInChildren<Collider>())
            .Where(c => (mask & (1 << c.gameObject.layer)) != 0);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            All(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        /// <summary>
        /// Orientation is ignored, and a collider counts only by its object's position, not by its
        /// own size or centre as in Unity.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            All(layerMask).Where(c => c.Inside(center, halfExtents)).ToArray();
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Runtime.behaviours.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);
        /// <summary>Orthographic view of 1280x720 centred on the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = Screen.height / (2 * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * unit, Screen.height / 2f + (p.y - c.y) * unit, p.z - c.z);
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Always true in this stub. Unity reports true only while some camera renders the object.
        /// </summary>
        public bool isVisible => true;
        public void SetPropertyBlock(MaterialPropertyBlock block) { }
    }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

    public class MaterialPropertyBlock
    {
        public void SetColor(int nameID, Color value) { }
    }
    public static class Shader
    {
        static readonly List<string> ids = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    /// <summary>A blank placeholder: the game's art is not in the repository.</summary>
    public class Sprite : Object
    {
        public static Sprite Create(string name) => new Sprite { name = name };
    }
}
