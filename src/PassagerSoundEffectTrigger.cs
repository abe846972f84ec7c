/*
 * Drives passenger reactions to a driver set through SetFaceToMotorDriver. Until picked up, the
 * passenger turns once by turndegree when the driver comes within turnBodyInDistance, then waves
 * with a greeting sound within sayHelloMinDistance. Once the passenger is the driver's current
 * passenger, a cheer plays each time speed rises past sayYahooTargetSpeed. Start announces this
 * object so a listener can assign the driver.
 */
using UnityEngine;

public class PassagerSoundEffectTrigger : MonoBehaviour {
	public MotorDriverAnimator targetMotorDriver;
	public PartyBus targetMotorDriverPartybus;
	public MotorPassagerAnimator motorPassager;
	public Transform driverTransform;
	public Vector3 currentDistanceVector;

	public float turnBodyInDistance = 100;
	public float turndegree = 45;

	public bool hasTurnDirection  = false;
	public float currentAngle;
	public Animator targetAnimator;

	public float sayHelloHandUpCrossFadeTime = 0.1f;
	public Vector3 oldRotation;
	public bool hasSayHello = false;
	public bool sayHelloWhenComebackAgain = false;

	public float sayHelloMinDistance = 5.5f;
	public float sayYahooTargetSpeed = 40f;
	public bool hasSayYahoo = false;
	public float preSpeed;
	void Start () {
		NotificationCenter.DefaultCenter.PostNotification(this,"SetPassagerDirection");
		oldRotation = this.transform.rotation.eulerAngles;
	}

	void Update () {
		if(targetMotorDriver != null){
			if(targetMotorDriver.currentPassager != motorPassager){
				currentDistanceVector = driverTransform.position - this.transform.position;
				// Flattening ignores height, so only the ground distance matters.
				currentDistanceVector.y = 0;
				if(!hasTurnDirection && currentDistanceVector.magnitude < turnBodyInDistance){
					// An angle above 90° means the driver is on the transform's left. The pose
					// resets to oldRotation first, so the turn is applied from the original
					// heading.
					currentAngle = Vector3.Angle(currentDistanceVector,this.transform.right);
					this.transform.rotation = Quaternion.Euler(oldRotation);
					if(currentAngle > 90){
						this.transform.Rotate(Vector3.up * turndegree,Space.World);
						Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
					}else{
						this.transform.Rotate(Vector3.up * -turndegree,Space.World);
						Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
					}

					hasTurnDirection = true;
				}
				if(currentDistanceVector.magnitude < sayHelloMinDistance){
					if(!hasSayHello){
						hasSayHello = true;
						targetAnimator.CrossFade("Say Hello",sayHelloHandUpCrossFadeTime);
						MasterAudio.PlaySound("FEMALE_Hey");
					}
				}else {
					// Re-arms the wave after the driver leaves, only when enabled.
					if(sayHelloWhenComebackAgain){
						hasSayHello = false;
					}
				}
			}else{
				preSpeed = targetMotorDriver.targetMotorcycle.Speed;
				// Hysteresis: with a target of 40, the cheer plays above 40 and re-arms only below
				// 38, so speed hovering near 40 does not repeat it.
				if(preSpeed < sayYahooTargetSpeed - 2){
					hasSayYahoo = false;
				}
				if(!hasSayYahoo && preSpeed > sayYahooTargetSpeed){
					MasterAudio.PlaySound("FEMALE_Yahoo");
					hasSayYahoo = true;
				}
			}
		}
	}

	public void SetFaceToMotorDriver(MotorDriverAnimator targetDriver){
		targetMotorDriver = targetDriver;
		driverTransform = targetMotorDriver.transform;
		// The driver must carry a PartyBus, whose data supplies the cheer speed.
		targetMotorDriverPartybus = targetMotorDriver.gameObject.GetComponent<PartyBus>();
		sayYahooTargetSpeed = targetMotorDriverPartybus.cardata.sayYahooTargetSpeed;

	}
}
