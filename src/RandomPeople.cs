/*
 * Sets the material's main texture from sps, picking randomly only while
 * CarParkGameRule.single.sknIndex is -1 and storing the pick there so later instances reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomPeople : MonoBehaviour
{

    public Material mat;
    public List<Texture> sps;
	// Use this for initialization
	void Start ()
    {
		if (CarParkGameRule.single.sknIndex == -1)
        {
            int skinIndex = Random.Range(0, sps.Count);

            mat.SetTexture("_MainTex", sps[skinIndex]);
            CarParkGameRule.single.sknIndex = skinIndex;
        }
        else
        {
            mat.SetTexture("_MainTex", sps[CarParkGameRule.single.sknIndex]);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
