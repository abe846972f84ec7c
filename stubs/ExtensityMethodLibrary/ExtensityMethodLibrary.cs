// Stand-in for the ExtensityMethodLibrary extension methods (GameObject.SetGameObjectLayer).
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class GameObjectExtensions
    {
        public static void SetGameObjectLayer(this GameObject go, int layer, bool withChildren)
        {
            go.layer = layer;
            if (withChildren)
                foreach (Transform child in go.transform)
                    child.gameObject.SetGameObjectLayer(layer, true);
        }
    }
}
