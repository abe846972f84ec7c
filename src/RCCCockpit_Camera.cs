/*
 * Empty behaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class RCCCockpit_Camera : MonoBehaviour {

	
	void Start () {
		
	}
	

	void Update () {
		
	}

}
