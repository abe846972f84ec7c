/*
 * Drives a CharacterController from the cross-platform Vertical and Horizontal axes. Vertical
 * moves along the transform's forward axis, Horizontal turns the transform, and a child body is
 * eased to face forward or backward. Walk and Stand animator triggers fire only when the state
 * flips between moving and still.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour {
	public enum PlayerState
	{
		stand,
		walk
	}
	public Animator animator;
	CharacterController controller;
	public float speed = 6.0F;
	public float gravity = 20.0F;
	Vector3 moveDirection = Vector3.zero;

	void Start() {
		controller = GetComponent<CharacterController>();
	}

	void Update() {
		float Vertical = CrossPlatformInputManager.GetAxis("Vertical") ;
		float Horizontal = CrossPlatformInputManager.GetAxis ("Horizontal");

		if (Vertical < 0) {
			// Negating the turn input while Vertical is negative mirrors the yaw direction when
			// moving backward.
			Horizontal = -Horizontal;
		}
		// Only the y component carries over between frames, so gravity accumulates there while the
		// forward motion is rebuilt from input each frame.
		moveDirection = new Vector3 (0, moveDirection.y, 0);
		moveDirection += transform.forward * Vertical * speed;
		moveDirection.y -= gravity * Time.deltaTime;
		if (Vertical > 0) {
			body.localRotation = Quaternion.Lerp(body.localRotation,(Quaternion.Euler (0, 0, 0)),5*Time.deltaTime);
		}
		if (Vertical < 0) {
			body.localRotation = Quaternion.Lerp(body.localRotation,Quaternion.Euler (0, 180, 0),5*Time.deltaTime);
		}
		transform.Rotate (0,Horizontal*100*Time.deltaTime,0);

		if (Vertical != 0 || Horizontal != 0) {
			ChangeState (PlayerState.walk);
		} else {
			ChangeState (PlayerState.stand);
		}
		controller.Move(moveDirection * Time.deltaTime);
	}
	public Transform body;
	public PlayerState state;
	public float forwardVelocity;
	/// <summary>
	/// Returns early when the state is unchanged, so each trigger is set once per transition.
	/// </summary>
	void ChangeState(PlayerState newState)
	{
		if (state != newState) {
			state = newState;
		} else {
			return;
		}
		if (state == PlayerState.walk) {
			animator.SetTrigger ("Walk");
		}
		if (state == PlayerState.stand) {
			animator.SetTrigger ("Stand");
		}
	}
}
