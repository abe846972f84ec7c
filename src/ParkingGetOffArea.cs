/*
 * Hides the target marker mesh, then posts "MotorBikeGetOffAreaPark" once, on Player entry or a
 * direct ParkngIn call.
 */
using UnityEngine;

public class ParkingGetOffArea : MonoBehaviour {
	public Transform passagerTargetTransform;


	void Start () {
		MeshRenderer meshRenderer = passagerTargetTransform.GetComponent<MeshRenderer>();
		if(meshRenderer != null){
			meshRenderer.enabled = false;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")) ParkngIn();
	}

	public void ParkngIn(){
		// Disabling acts as a fired flag, since trigger events still reach disabled scripts.
		if(!this.enabled){
			return;
		}
		this.enabled = false;
		NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeGetOffAreaPark");
	}
}
