/*
 * Only stores inspector references to map objects and to start and end maps.
 */
using UnityEngine;

public class RoadMapLoader : MonoBehaviour
{

    public GameObject[] maps;
    public GameObject startMap;
    public GameObject endMap;
}
