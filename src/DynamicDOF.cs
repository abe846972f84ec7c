/*
 * Each frame casts an unlimited-length ray from origin along its forward axis and moves target to
 * the hit point when the ray hits a collider; on a miss target stays put.
 */
using UnityEngine;

public class DynamicDOF : MonoBehaviour
{

    public Transform origin;
    public GameObject target;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Ray ray = new Ray(this.origin.transform.position, this.origin.transform.forward);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            // The cyan debug ray is drawn in both branches at the length of the forward vector.
            Debug.DrawRay(this.origin.transform.position, this.origin.transform.forward, Color.cyan);
            target.transform.position = hit.point;
        }
        else
        {
            Debug.DrawRay(this.origin.transform.position, this.origin.transform.forward, Color.cyan);
        }
    }
}
