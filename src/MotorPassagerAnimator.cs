/*
 * Moves a passenger along a spline to get on or off a motorbike, then switches its animation
 * state. BeginGetOn and BeginGetOff anchor the spline to the passenger or end point, reset
 * progress and flags, and start a delay countdown. Update then advances a walked distance,
 * converts it to the spline's TF parameter, eases the position onto ground found by a vertical
 * linecast, and turns toward the path heading. Near the path end it tweens yaw to the end
 * transform and calls EndWalkOn or EndWalkOff, which swap animations and post notifications. The
 * Skip methods post the end notification at once and run the end method after a short delay.
 */
using UnityEngine;
using DG.Tweening;

public class MotorPassagerAnimator : MonoBehaviour {
	public AnimatorIKControl passagerIkAnimator;

	/// <summary>
	/// Set by SkipWalkOn; it blocks Update's finish check and EndWalkOn's notification, because
	/// SkipWalkOn has already posted it.
	/// </summary>
	public bool skipGettingOn = false;

	public bool isGettingOn = false;

	public bool skipGettingOff = false;

	public bool isGettingOff = false;

	public bool isGetOn = false;

	public bool isGetOff = false;

	public float movePositionLerpSpeed = 10;

	public float moveRotationLerpSpeed = 10;

	public float moveSpeed = 0.3f;
	/// <summary>
	/// Both this and finishOffsetDistancePercent are recomputed by BeginGetOn and BeginGetOff, so
	/// inspector values only matter before the first call.
	/// </summary>
	public float percentMoveSpeed = 0.3f;
	public float finishOffsetDistance = 0.5f;
	public float finishOffsetDistancePercent = 0.1f;

	public float adjustRotationDuration = 0.5f;
	public Vector3 targetRotation;

	private void Start(){
		// All later animation calls go through passagerIkAnimator.animator, so this assignment
		// must run before them.
		passagerIkAnimator.animator = this.gameObject.GetComponent<Animator>();
		isGettingOn = false;
		isGettingOff = false;
		SetPassagerIdleStand(0, 0.1f);
	}

	/// <summary>
	/// pathLength is the distance walked in world units along the current spline, and pathPercent
	/// is the spline TF for that distance.
	/// </summary>
	public float pathPercent = 0;
	public float pathLength = 0;

	/// <summary>
	/// Movement starts only once this is below zero. With a delay of 0, one frame still passes,
	/// because 0 is not below 0 and the else branch subtracts deltaTime first.
	/// </summary>
	public float moveDelayTimeLeft = 0;

	private void Update(){
		if(moveDelayTimeLeft < 0){
			if(isGettingOn){
				// At moveSpeed 0.3 and 60 fps, the passenger walks 0.005 units each frame.
				pathLength += moveSpeed*Time.deltaTime;
				pathPercent = getOnPath.DistanceToTF(pathLength);
				// The lerp factor is 10 * (1/60) ≈ 0.17, so the body trails the spline point
				// smoothly instead of snapping to it.
				transform.position = Vector3.Lerp(transform.position, GetGroundPosition(getOnPath.Interpolate(pathPercent), groundLayerMask), movePositionLerpSpeed * Time.deltaTime);
				// Only the yaw comes from the spline; the x and z of targetRotation keep their
				// existing values.
				targetRotation.y = getOnPath.GetOrientationFast(pathPercent).eulerAngles.y;
				// RotateTowards limits turning to moveRotationLerpSpeed degrees per second, which
				// is 10°/s by default.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), moveRotationLerpSpeed * Time.deltaTime);

				//is getOn
				if(pathPercent + finishOffsetDistancePercent >= 1.0f && (!skipGettingOn)){
					// The flag is cleared before the tween starts, so this block runs only once.
					isGettingOn = false;
					if (getOnTargetEndPosition != null) {
						//Set Rotation
						transform.DORotate (new Vector3 (transform.rotation.eulerAngles.x, getOnTargetEndPosition.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), adjustRotationDuration)
							.SetUpdate (false)
							.OnComplete (EndWalkOn);
					} else {
						EndWalkOn ();
					}
				}
			}//move on

			if(isGettingOff){
				pathLength += moveSpeed*Time.deltaTime;
				pathPercent = getOffPath.DistanceToTF(pathLength);
				transform.position = Vector3.Lerp(transform.position, GetGroundPosition(getOffPath.Interpolate(pathPercent), groundLayerMask), movePositionLerpSpeed * Time.deltaTime);
				targetRotation.y = getOffPath.GetOrientationFast(pathPercent).eulerAngles.y;
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), moveRotationLerpSpeed * Time.deltaTime);
				//is getOff
				if(pathPercent + finishOffsetDistancePercent >= 1.0f && (!skipGettingOff)){
					isGettingOff = false;
					Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
					if (getOffTargetEndPosition != null) {
						//Set Rotation
						transform.DORotate (new Vector3 (transform.rotation.eulerAngles.x, getOffTargetEndPosition.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), adjustRotationDuration)
							.SetUpdate (false)
							.OnComplete (EndWalkOff);
						Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
					} else {
						EndWalkOff ();
					}
				}
			}//move off
		}else{
			moveDelayTimeLeft -= Time.deltaTime;
		}
	}

	#region GetOn
	public Transform getOnTargetEndPosition;
	public GameObject getOnParkingArea;
	public CurvySpline getOnPath;
	public void BeginGetOn(CurvySpline targetCurvySpline,Transform endTargetTransform,float delayTime = 0.5f){
		getOnTargetEndPosition = endTargetTransform;
		// Moves the spline start to where the passenger stands. The refresh must come before
		// DistanceToTF so lengths match the moved point.
		targetCurvySpline.FirstVisibleControlPoint.Position  = this.transform.position;
		targetCurvySpline.RefreshImmediately(true,true,true);
		getOnPath = targetCurvySpline;
		skipGettingOn = false;
		// Gives the TF covered by one second of walking. The next line scales it linearly, e.g.
		// ×(0.5/0.3), to approximate the TF span of finishOffsetDistance. It assumes moveSpeed is
		// non-zero.
		percentMoveSpeed = getOnPath.DistanceToTF(moveSpeed);
		finishOffsetDistancePercent = percentMoveSpeed * (finishOffsetDistance/ moveSpeed);
		isGettingOn = true;
		isGettingOff = false;
		isGetOn = false;
		isGetOff = false;

		pathPercent = 0;
		pathLength = 0;
		// The movement delay matches the delay before the walk animation starts, so legs and
		// motion begin together.
		moveDelayTimeLeft = delayTime;
		SetPassagerWalkWithDelay(delayTime, 0.1f);
		NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeBeginGetOn");
	}

	/// <summary>
	/// Called by the rotation tween, directly by Update, or by SkipWalkOn's delayed call. The
	/// motorbike pose is applied after 0.5 s.
	/// </summary>
	public void EndWalkOn(){
		isGettingOn = false;
		isGettingOff = false;
		isGetOn = true;
		isGetOff = false;
		DestroyMiniMapPoint(getOnParkingArea);
		SetPasagerMotorStand(0.5f, 0.1f);
		if(!skipGettingOn){
			NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeEndGetOn");
		}
	}

	public void SetToWalkOnTargetPosition(){
		print("SetToWalkOnTargetPosition "+Time.deltaTime);
		// Kills tweens on this transform without completing them, so a pending DORotate does not
		// fire its OnComplete.
		this.transform.DOKill(false);
	}

	public void SkipWalkOn(){
		// The guard makes repeat calls do nothing until the next BeginGetOn resets skipGettingOn.
		if(!skipGettingOn){
			NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeEndGetOn");
			skipGettingOn = true;
			DOVirtual.DelayedCall(0.45f, ()=>{
				EndWalkOn();
			});
		}
	}
	#endregion

	#region GetOff
	public Transform getOffTargetEndPosition;
	public GameObject getOffParkingArea;
	public CurvySpline getOffPath;
	public void BeginGetOff(CurvySpline targetCurvySpline,Transform endTargetTransform,float delayTime = 0.5f){
		getOffTargetEndPosition = endTargetTransform;
		// The get-off path ends at the target transform, so endTargetTransform must be non-null
		// here even though Update checks it for null.
		targetCurvySpline.LastVisibleControlPoint.Position  = getOffTargetEndPosition.position;
		targetCurvySpline.RefreshImmediately(true,true,true);
		getOffPath = targetCurvySpline;
		skipGettingOff = false;
		percentMoveSpeed = getOffPath.DistanceToTF(moveSpeed);
		finishOffsetDistancePercent = percentMoveSpeed * (finishOffsetDistance/ moveSpeed);
		isGettingOn = false;
		isGettingOff = true;
		isGetOn = false;
		isGetOff = false;

		pathPercent = 0;
		pathLength = 0;
		moveDelayTimeLeft = delayTime;
		SetPassagerWalkWithDelay(delayTime, 0.1f);
		NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeBeginGetOff");
	}
	public void EndWalkOff(){
		Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
		print("EndWalkOff");
		isGettingOn = false;
		isGettingOff = false;
		isGetOn = false;
		isGetOff = true;
		SetPassagerIdleStand(0,0.5f);
		// A skipped get-off has already removed the map point and posted the notification in
		// SkipWalkOff.
		if(!skipGettingOff){
			DestroyMiniMapPoint(getOffParkingArea	);
			NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeEndGetOff");
		}
		Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
		DOVirtual.DelayedCall(1, ()=>{
			Debug.Log("Info "+transform.position + " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
		});
	}

	public void SkipWalkOff(){
		if(!skipGettingOff){
			DestroyMiniMapPoint(getOffParkingArea);
			NotificationCenter.DefaultCenter.PostNotification(this,"MotorBikeEndGetOff");
			skipGettingOff = true;
			// EndWalkOff runs 0.3 s later. Until then Update keeps walking the path, because only
			// its finish check is suppressed.
			DOVirtual.DelayedCall(0.3f, ()=>{
				EndWalkOff();
			});
		}
	}

	public void SetToWalkOffTargetPosition(){
		print("SetToWalkOffTargetPosition "+Time.deltaTime);
		// Snaps straight to the grounded end point. Without an end transform, it falls back to the
		// spline's end at TF 1.
		if(getOffTargetEndPosition != null ){
			transform.position = GetGroundPosition(getOffTargetEndPosition.position,groundLayerMask);
			print("Target WalkOff Point Position : "+GetGroundPosition(getOffTargetEndPosition.position,groundLayerMask));
			targetRotation.y = getOffTargetEndPosition.eulerAngles.y;
			transform.rotation = Quaternion.Euler(targetRotation);
		}else{
			transform.position = GetGroundPosition(getOffPath.Interpolate(1),groundLayerMask);
			print("Target WalkOff Path Position : "+GetGroundPosition(getOffPath.Interpolate(1),groundLayerMask));
			targetRotation.y = getOffPath.GetOrientationFast(1).eulerAngles.y;
			transform.rotation = Quaternion.Euler(targetRotation);
		}
		Debug.Log("Info "+transform.position+ " Rotation "+transform.rotation.eulerAngles+ " --> Time "+Time.time, gameObject);
	}

	#endregion

	/// <summary>
	/// Removes only the MiniMapPoint component, leaving the GameObject alive. A null object or a
	/// missing component is ignored.
	/// </summary>
	void DestroyMiniMapPoint(GameObject targetObject){
		if(targetObject != null){
			MiniMapPoint tempMiniPoint = targetObject.GetComponent<MiniMapPoint>();
			if(tempMiniPoint != null){
				Destroy(tempMiniPoint);
			}
		}
	}

	[ContextMenu("SetPassagerIdleStand")]
	public void SetPassagerIdleStand(){
		SetPassagerIdleStand(0, 0.1f);
	}

	/// <summary>
	/// IK weight drops immediately, while the state change and the layer 1 weight change wait for
	/// delayTime.
	/// </summary>
	public void SetPassagerIdleStand(float delayTime, float crossfadeDuration = 0.5f){
		passagerIkAnimator.SetIkControlWeight(0);
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.animator.Play("PassagerIdleStand");
		});
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.animator.SetLayerWeight(1,0);
		});
	}

	[ContextMenu("SetPasagerMotorStand")]
	public void SetPasagerMotorStand(){
		SetPasagerMotorStand(0, 0.1f);
	}

	/// <summary>
	/// Unlike the idle and walk setups, the IK weight change here also waits for delayTime.
	/// </summary>
	public void SetPasagerMotorStand(float delayTime, float crossfadeDuration = 0.5f){
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.SetIkControlWeight(1);
		});
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.animator.Play("MotorBikeStand");
		});
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.animator.SetLayerWeight(1,1);
		});
	}

	[ContextMenu("SetPassagerWalkWithDelay")]
	public void SetPassagerWalkWithDelay(){
		SetPassagerWalkWithDelay(0, 0.1f);
	}

	public void SetPassagerWalkWithDelay(float delayTime, float crossfadeDuration = 0.5f){
		passagerIkAnimator.SetIkControlWeight(0);
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.animator.Play("PassagerWalk");
		});
		DOVirtual.DelayedCall(delayTime, ()=>{
			passagerIkAnimator.animator.SetLayerWeight(1,0);
		});
	}

	public LayerMask groundLayerMask;

	/// <summary>
	/// Casts from 10 units above to 10 units below the point. For a point at y = 2 with ground at y
	/// = 0, it returns the hit at y = 0. With no hit, the input is returned unchanged.
	/// </summary>
	public Vector3 GetGroundPosition(Vector3 sourcePosition, LayerMask targetLayerMask){
		Vector3 resultPoint = sourcePosition;
		RaycastHit hits;
		if(Physics.Linecast(sourcePosition + Vector3.up * 10.0f,sourcePosition - Vector3.up * 10.0f, out hits,targetLayerMask)){
			Debug.DrawLine(sourcePosition+Vector3.up * 10.0f,hits.point);
			resultPoint = hits.point;
		}
		return resultPoint;
	}
}
