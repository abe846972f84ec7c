// Stand-in for the walking-mode VehicleController (no driving: whether the player may drive the car).
using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
