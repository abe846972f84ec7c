/*
 * Puts this GameObject on the layer named by targetlayerName, in Awake when initInAwake is true
 * and in Start otherwise; it can also be run from the context menu.
 */
using ExtensityMethodLibrary;
using UnityEngine;

public class SetGameObjectLayer : MonoBehaviour
{
    public string targetlayerName = "Ground";
    public bool initInAwake = true;
    public void Awake()
    {
        if (this.initInAwake)
        {
            SetToTargetLayer();
        }
    }

    // Use this for initialization
    public void Start()
    {
        if (!this.initInAwake)
        {
            SetToTargetLayer();
        }
    }


    [ContextMenu("SetToTargetLayer")]
    public void SetToTargetLayer()
    {
        this.gameObject.SetGameObjectLayer(LayerMask.NameToLayer(targetlayerName), true);
    }
}
