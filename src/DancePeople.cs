/*
 * A crowd figure that dances at a random phase until WalkToTarget sends it along a list of points.
 * It then turns toward each point in turn, climbs on the final leg and deactivates itself after
 * the last one.
 */
using UnityEngine;


public class DancePeople : MonoBehaviour
{
	public string[] danceArray;

	public Transform[] walkPoints;
	public int nowPoint = 0;
	public bool walkToTarget;

	// Use this for initialization
	void Start ()
	{
		PlayDance ();
	}

	void PlayDance ()
	{

		// The random start time (0–0.9 of the clip) keeps figures in a crowd out of sync.
		GetComponent<Animator> ().Play ("dance", -1, Random.Range (0f, 0.9f));
	}

	public void WalkToTarget(Transform[] points){
		walkPoints = points;
		walkToTarget = true;
		GetComponent<Animator>().CrossFade("IdleWalk",0.1f);
		// If the figure is already on the positive local-x side of the last point, it heads for
		// the second-to-last point. Otherwise it is snapped to the first point's x and z and
		// dropped onto whatever a downward raycast hits.
		if (walkPoints [walkPoints.Length-1].InverseTransformPoint (transform.position).x > 0) {
			nowPoint = walkPoints.Length - 2;
		} else {
			transform.position = new Vector3 (walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
			RaycastHit hit;
			if (Physics.Raycast (transform.position, -transform.up, out hit)) {
				transform.position = hit.point;
			}
		}
	}

	void SetSpeed(){
		GetComponent<Animator> ().speed = 1;
	}

	// Update is called once per frame
	void Update ()
	{
		if (walkToTarget) {
			Quaternion oldRotation = transform.rotation;
			// Setting forward and then restoring the rotation only extracts the target yaw. The
			// turn is then limited to 300 degrees per second around y.
			transform.forward = walkPoints [nowPoint].position - transform.position;
			Vector3 targetAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			transform.rotation = oldRotation;
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (targetAngles), 300 * Time.deltaTime);
			// The figure moves 1 unit per second forward, plus 0.5 upward on the final leg.
			transform.Translate (0, 0, 1 * Time.deltaTime);
			if (nowPoint == walkPoints.Length - 1) {
				transform.Translate (0, 0.5f * Time.deltaTime,0);
			}
			// Arrival is measured on the horizontal plane within 0.3, so the climb does not affect
			// it.
			if (Vector2.Distance (new Vector2 (transform.position.x, transform.position.z), new Vector2 (walkPoints [nowPoint].position.x, walkPoints [nowPoint].position.z)) < 0.3f) {
				nowPoint++;
				if (nowPoint == walkPoints.Length - 1) {
					GetComponent<Animator> ().CrossFade ("UphillWalk", 0.5f);
				}
				if (nowPoint == walkPoints.Length) {
					walkToTarget = false;
					gameObject.SetActive (false);
				}
			}
		}
	}
}
