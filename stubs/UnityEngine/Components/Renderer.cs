// Stand-in for Unity's Renderer and MeshRenderer (no drawing: they hold their materials).
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];
        bool instanced;

        // As Unity: the array is handed out and taken in as a copy.
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }

        // As Unity: the first use makes this renderer its own copy of the shared material.
        public Material material
        {
            get { if (!instanced) { instanced = true; sharedMaterial = new Material(sharedMaterial); } return mats[0]; }
        }
    }

    public partial class MeshRenderer : Renderer { }
}
