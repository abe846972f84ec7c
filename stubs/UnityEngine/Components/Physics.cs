// Stand-in for Unity's Collider family, Rigidbody and CharacterController (no physics world: values only, Move translates).
namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool isTrigger;
    }

    public partial class BoxCollider : Collider { }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public bool isKinematic;
    }

    public partial class CharacterController : Collider
    {
        float? ground;

        // No colliders: the ground is the height it first moved from; it walks on it and can't sink below it.
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            if (ground == null) ground = p.y;
            Vector3 q = p + motion;
            if (q.y <= ground.Value) q.y = ground.Value;
            transform.position = q;
        }
    }
}
