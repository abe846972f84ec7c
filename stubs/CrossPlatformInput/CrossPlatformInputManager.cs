// Stand-in for Unity Standard Assets' CrossPlatformInputManager (the host's axes, no touch controls).
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}
