using UnityEngine;

/// <summary>
/// The rider's-eye camera mount. While enabled (the first view) it keeps currentTransform looking
/// along the bike's heading, level with the ground.
/// </summary>
public class MotorDriverFirstView : MonoBehaviour
{
	public Transform currentTransform;

	void LateUpdate()
	{
		FreshRotation();
	}

	public void FreshRotation()
	{
		currentTransform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
	}
}
