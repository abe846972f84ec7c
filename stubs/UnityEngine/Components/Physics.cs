// Stand-in for Unity's Collider family, Rigidbody and CharacterController (no physics world: values only, Move translates).
namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1;
        public bool isKinematic, useGravity = true;
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public partial class CharacterController : Collider
    {
        public bool isGrounded;
        public Vector3 velocity;
        float? ground;

        // No colliders: the ground is the height it first moved from; it walks on it and can't sink below it.
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            if (ground == null) ground = p.y;
            Vector3 q = p + motion;
            isGrounded = q.y <= ground.Value;
            if (isGrounded) q.y = ground.Value;
            transform.position = q;
            if (Time.deltaTime > 0) velocity = (q - p) / Time.deltaTime;
        }
    }
}
