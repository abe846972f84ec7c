/*
 * Turns this object each frame to look at the assigned player.
 */
using UnityEngine;

public class RCCChildFixedCam : MonoBehaviour {

    [HideInInspector]
    public Transform player;        // Target of the cam.
	
	void Start () {
		
	}
	

	void Update () {
        transform.LookAt(player);
	}



}
