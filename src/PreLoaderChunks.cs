/*
 * Component with empty Start and Update, adding no behaviour when attached.
 */
using UnityEngine;

public class PreLoaderChunks : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

}
