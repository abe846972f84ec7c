using UnityEngine;

/// <summary>
/// The rider: the passenger being carried, the seat, and the paths a passenger walks to the seat
/// (passagerGetOnPath) and away from it (passagerGetOffPath), index 0 on the bike's left, 1 on its
/// right. The rider cheers once the level is won.
/// </summary>
public class MotorDriverAnimator : MonoBehaviour
{
	public RMCRealisticMotorcycleController targetMotorcycle;
	public MotorPassagerAnimator currentPassager;
	public CurvySpline[] passagerGetOnPath;
	public CurvySpline[] passagerGetOffPath;
	public Transform passagerTargetTransform;
	public Animator driverAnimator;
	public bool hasCheered;

	void Update()
	{
		if (!hasCheered && CarParkGameRule.single.isWin)
		{
			hasCheered = true;
			driverAnimator.Play("Cheer");
		}
	}

	public void SetPassagerIkControlWeight(float weight)
	{
		currentPassager.passagerIkAnimator.SetIkControlWeight(weight);
	}

	// Skids the wheels whatever the bike's speed, for the finish.
	public void ToggleWheelSkidAnyway(bool skid)
	{
		driverAnimator.SetBool("Skid", skid);
	}
}
