// Stand-in for Unity's Material, Texture, Sprite and AudioClip assets (no GPU or sound data: values only).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Material : Object
    {
        /// <summary>
        /// Any property name is stored and read back here; in Unity the material's shader defines
        /// which properties it has.
        /// </summary>
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Material source = null)
        {
            if (source == null) return;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
    }

    public partial class Texture : Object { }
    public partial class Sprite : Object { }
    public partial class AudioClip : Object { }
}
