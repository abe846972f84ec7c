using UnityEngine;

/// <summary>
/// Turns the follow camera's view around its target at rotationSpeed degrees a second, in real time
/// when rotationIgnoreTimeScale (the win screen stops the clock). targetCamera hangs under
/// normalTargetCameraParent except in the rider's view.
/// </summary>
public class FollowCameraRotation : MonoBehaviour
{
	public Transform targetCamera;
	public Transform normalTargetCameraParent;
	public float rotationSpeed;
	public bool rotationIgnoreTimeScale;
	public float currentAngleOffset;

	void Update()
	{
		currentAngleOffset += rotationSpeed * (rotationIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
	}
}
