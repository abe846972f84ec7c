using UnityEngine;

/// <summary>
/// The passenger's hold on the bike: weight 1 pins hands and feet to the seat's grips, 0 frees them
/// (the pinning itself is art).
/// </summary>
public class AnimatorIKControl : MonoBehaviour
{
	public Animator animator;
	public float ikWeight;

	public void SetIkControlWeight(float weight)
	{
		ikWeight = weight;
	}
}
