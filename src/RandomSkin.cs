/*
 * Swaps one material for a randomly chosen one across a list of renderers. RandomSkip picks from
 * targetMaterialList, then ReplaceWheelMaterial replaces sourceMaterial in each renderer's shared
 * materials on the first swap and the previously applied material after that. It records the new
 * pick in nowUsedMaterial. GetRendererList refills the renderer list from all children, inactive
 * ones included.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSkin : MonoBehaviour
{

    public Material sourceMaterial, randomMaterial , nowUsedMaterial;

    public List<Material> targetMaterialList = new List<Material>();
    public List<Renderer> targetRendererList = new List<Renderer>();
    // Use this for initialization
    public void Start()
    {
        RandomSkip();
    }
    
    [ContextMenu("RandomSkip")]
    public void RandomSkip()
    {
        // Drawing from 0 to Count*100-1 and taking the remainder yields an index from 0 to
        // Count-1; with three materials, 250 % 3 gives 1.
        randomMaterial = targetMaterialList[Random.Range(0, targetMaterialList.Count*100) % (targetMaterialList.Count)];
        ReplaceWheelMaterial();
    }

    [ContextMenu("ReplaceWheelMaterial")]
    public void ReplaceWheelMaterial()
    {
        for (int i = 0; i < targetRendererList.Count; i++)
        {
            if (targetRendererList[i] != null)
            {
                Material[] mats = targetRendererList[i].sharedMaterials;
                if (nowUsedMaterial == null)
                {
                    ReplaceMaterialArray(ref mats, sourceMaterial, randomMaterial);
                }
                else
                {
                    ReplaceMaterialArray(ref mats, nowUsedMaterial, randomMaterial);
                }
                // The edited array is assigned back so the renderer shows the replaced entries.
                targetRendererList[i].sharedMaterials = mats;
            }
        }
        nowUsedMaterial = randomMaterial;
    }


    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRendererList.Clear();
        targetRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
    }
    /// <summary>
    /// Replaces in place every entry equal to old and leaves the other entries as they are.
    /// </summary>
    public static void ReplaceMaterialArray(ref Material[] current, Material old, Material targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            if (old == current[i])
            {
                current[i] = targetNew;
            }
        }
    }

}
