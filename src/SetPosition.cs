/*
 * Records and restores world positions for a list of objects: getposition stores each object's
 * current position in order, and setPositions moves each object back to the position at its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetPosition : MonoBehaviour
{
   public List<GameObject> list;
   public List<Vector3> positions;

    // Use this for initialization
    void Start()
    {
        

    }
    [ContextMenu("getposition")]
    public void getposition()
    {
        positions.Clear();
        for(int i=0;i<list.Count;i++)
        {
            positions.Add(list[i].transform.position);
        }
    }
    [ContextMenu("setPositions")]
    public void setPositions()
    {
        // The loop runs over positions, so list must have at least as many entries.
        for(int i=0; i < positions.Count; i++)
        {
            list[i].transform.position = positions[i];
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
