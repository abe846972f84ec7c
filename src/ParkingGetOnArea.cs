/*
 * Each get-on area spawns one random passenger at its target transform. The loader is static, so
 * its prefab is instantiated once and shared by every area, and passengers removed by one area are
 * gone for the others. The spawned passenger is parented beside the area. ParkngIn posts
 * "MotorBikeGetInAreaPark" only once, as the area disables itself.
 */
using UnityEngine;

public class ParkingGetOnArea : MonoBehaviour {
	public GameObject passagerLoaderPrefab;
	public static PassagerLoader passagerLoader;
	public GameObject _passagerLoaderGameObject;
	public Transform passagerTargetTransform;
	public MotorPassagerAnimator currentPasssager;
	public MotorPassagerAnimator targetPassager;

	void Start () {
		MeshRenderer meshRenderer = passagerTargetTransform.GetComponent<MeshRenderer>();
		if(meshRenderer != null){
			meshRenderer.enabled = false;
		}
		if(passagerLoader == null){
			_passagerLoaderGameObject = Instantiate(passagerLoaderPrefab) as GameObject;
			passagerLoader = _passagerLoaderGameObject.GetComponent<PassagerLoader>();
		}else{
			_passagerLoaderGameObject = passagerLoader.gameObject;
		}
		// The loader must still hold a passenger, since the result is dereferenced right away.
		targetPassager = passagerLoader.RandomPassager();
		currentPasssager = (Instantiate(targetPassager.gameObject,
			passagerTargetTransform.position ,
			passagerTargetTransform.rotation) as GameObject).GetComponent<MotorPassagerAnimator>();
		currentPasssager.transform.parent = transform.parent;
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")) ParkngIn();
	}

	public void ParkngIn(){
		if(!this.enabled){
			Debug.Log("4444444444");
			return ;
		}
		this.enabled = false;
		NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeGetInAreaPark");
	}
}
