using UnityEngine;

public class DoorTriggerPro : MonoBehaviour
{
    public string targetLayerName;
    public bool isOpen;
    public GameObject outDoor;
    // Vehicle colliders inside: the door closes only when the last one leaves.
    int collidersInside;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

        bool isVehicle = other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName);
        if (isVehicle) collidersInside++;
        // isOpen keeps several colliders of one vehicle from replaying the tween.
        if (isVehicle && !isOpen)
        {
            UITween.ShowTween("StationDoor");
            isOpen = true;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        bool isVehicle = collider.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName);
        if (isVehicle) collidersInside--;
        if (isVehicle && isOpen && collidersInside == 0)
        {
            UITween.HideTween("StationDoor");
            isOpen = false;
            // The exit door object is hidden once the vehicle's last collider leaves.
            if (outDoor != null)
            {
                outDoor.SetActive(false);
            }

        }
    }
}
