using UnityEngine;

/// <summary>
/// The passenger's hold on the bike: weight 1 pins hands and feet to the seat's grips, 0 frees them
/// (art only).
/// </summary>
public class AnimatorIKControl : MonoBehaviour
{
	public Animator animator;

	public void SetIkControlWeight(float weight)
	{
	}
}
