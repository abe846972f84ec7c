// Stand-in for Unity's WheelCollider (no physics: its size only).
namespace UnityEngine
{
    public partial class WheelCollider : Collider
    {
        public float radius = 0.3f, suspensionDistance = 0.1f;
    }
}
