using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GoUpTriger : MonoBehaviour
{
    public GameObject car;
    public bool havePeople = false;
    void Start()
    {
    }
    /// <summary>
    /// V and C start a fade while someone is in the trigger. After it, FadeEffect is passed "DoRide"
    /// or "DoUnRide" by name to call on this object.
    /// </summary>
    void Update()
    {
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide");
            MasterAudio.PlaySound("Ride");
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide");
            MasterAudio.PlaySound("Ride");
        }
    }
    void DoUnRide()
    {
        Hashtable paramss = new Hashtable();
        paramss.Add("RideCar", this);
        // Control of the vehicle is taken away before UnRideCar is posted. DoRide gives control
        // first, then posts RideCar.
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", paramss);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable paramss = new Hashtable();
        paramss.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", paramss);
    }

    /// <summary>
    /// Any collider entering or leaving sets this flag, with no check on what the collider is.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
