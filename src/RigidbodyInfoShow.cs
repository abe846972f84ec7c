/*
 * Shows the attached Rigidbody's velocity and speed in an on-screen label on every GUI pass.
 * RequireComponent ensures the lookup in Start finds one.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RigidbodyInfoShow : MonoBehaviour {

	public Rigidbody targetRigidbody;
	void Start () {
		targetRigidbody = this.gameObject.GetComponent<Rigidbody>();
	}

	void OnGUI(){
		GUILayout.BeginArea(new Rect(50,50,1000,100));
		GUILayout.Label("Velocity : "+targetRigidbody.velocity.ToString()
			+" Speed :"+targetRigidbody.velocity.magnitude.ToString());
		GUILayout.EndArea();
	}
}
