/*
 * Opens a door when a qualifying car collider enters this trigger and closes it once the last one
 * has left, counting the colliders inside. TriggerCondition filters enter and exit events alike.
 * ToggleDoorState stores the state and plays either the named tween or, when the name is empty,
 * each tween in the matching array. Entering while the door is closed also caps the player's car
 * speed.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    public string targetLayerName;

    public string openDoorName;
    public UITween[] openDoorTweens;

    public string closeDoorName;
    public UITween[] closeDoorTweens;

    public bool inOpenFlag;
    // Qualifying colliders inside: a car with several closes the door only when its last one leaves.
    int collidersInside;
    public float maxSpeed = 2;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        bool isCar = TriggerCondition(other);
        if (isCar) collidersInside++;
        if (!inOpenFlag && isCar)
        {
            ToggleDoorState(true);
            var userCar = CarParkGameRule.single.userCar;
            if (other.transform.root == userCar.transform)
            {
                float angle = Vector3.Angle(userCar.transform.forward, transform.up);
                // Example: with maxSpeed 2, a speed of 5 becomes the same direction at length 2. A
                // speed of 1.5 is left alone.
                if (userCar.GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
                {
                    userCar.GetComponent<Rigidbody>().velocity = userCar.GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
                }
            }

        }
    }

    public bool TriggerCondition(Collider other)
    {
        // A collider counts only when this component is enabled, its root is on the layer named
        // targetLayerName, it is not itself a trigger, and its direct parent's name contains "car"
        // (case-sensitive).
        if (enabled && other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName) && !other.isTrigger && other.transform.parent.gameObject.name.Contains("car"))
        {
            return true;
        }

        return false;
    }

    private void OnTriggerExit(Collider other)
    {
        bool isCar = TriggerCondition(other);
        if (isCar) collidersInside--;
        if (inOpenFlag && collidersInside == 0 && isCar)
        {
            ToggleDoorState(false);
        }
    }

    public void ToggleDoorState(bool targetState)
    {
        inOpenFlag = targetState;
        if (targetState)
        {
            if (!string.IsNullOrEmpty(openDoorName))
                UITween.ShowTween(openDoorName);
            else
            {
                for (int i = 0; i < openDoorTweens.Length; i++)
                    openDoorTweens[i].Show();
            }

        }
        else
        {
            if (!string.IsNullOrEmpty(closeDoorName))
                UITween.HideTween(closeDoorName);
            else
            {
                for (int i = 0; i < closeDoorTweens.Length; i++)
                    closeDoorTweens[i].Hide();
            }
        }
    }
}
