using UnityEngine;

/// <summary>
/// Keeps the camera rig at the chosen view of its target: behind, beside or above it, turned further
/// by the rig's FollowCameraRotation, easing toward that spot in real time.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	[System.Serializable]
	public class CameraView
	{
		public string name;
		public float distance = 6f;
		public float height = 2f;
		public float angle;
	}

	public Transform target;
	public CameraView[] views;
	public CameraView currentView;
	public float damping = 5f;

	// A name with no view (the first view has its own mount) keeps the current one.
	public void ChangeCameraByName(string viewName)
	{
		foreach (CameraView view in views)
		{
			if (view.name == viewName)
				currentView = view;
		}
	}

	void LateUpdate()
	{
		UpdateCamera(false);
	}

	public void UpdateCamera(bool rightNow)
	{
		if (target == null || currentView == null)
			return;
		float angle = target.eulerAngles.y + currentView.angle + GetComponent<FollowCameraRotation>().currentAngleOffset;
		Vector3 wanted = target.position + Quaternion.Euler(0, angle, 0) * new Vector3(0, currentView.height, -currentView.distance);
		transform.position = rightNow ? wanted : Vector3.Lerp(transform.position, wanted, damping * Time.unscaledDeltaTime);
		transform.LookAt(target);
	}
}
