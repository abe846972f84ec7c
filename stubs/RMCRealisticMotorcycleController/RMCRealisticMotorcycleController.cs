// Stand-in for the RMC package's RMCRealisticMotorcycleController: no physics. The inputs (the host's
// axes while it has control) set the Rigidbody's velocity along the bike's forward, accelerating
// toward maxSpeed or braking to a stop, and the bike moves by it each frame.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    public bool canControl = true;
    public bool controlByOther;
    public float maxSpeed = 80f;       // km/h
    public float acceleration = 30f;   // km/h per second
    public float brake = 60f;          // km/h per second, also when no throttle is given
    public float steerSpeed = 90f;     // degrees per second
    public WheelCollider RearWheelCollider;

    float steerInput, motorInput;
    bool forcedInputs;

    public Rigidbody GetRigid { get { return GetComponent<Rigidbody>(); } }
    public float Speed { get { return GetRigid.velocity.magnitude * 3.6f; } }
    public bool IsRevering { get { return Vector3.Dot(GetRigid.velocity, transform.forward) < 0; } }
    public float GetMotorInput { get { return motorInput; } }

    // Forced inputs hold, even without control, until the next unforced call.
    public void UpdateInputs(float steer, float motor, bool force = false)
    {
        forcedInputs = force;
        steerInput = steer;
        motorInput = motor;
    }

    void Update()
    {
        if (!forcedInputs)
        {
            bool control = canControl && !controlByOther;
            steerInput = control ? Input.GetAxis("Horizontal") : 0;
            motorInput = control ? Input.GetAxis("Vertical") : 0;
        }
        Rigidbody rigid = GetRigid;
        if (rigid.isKinematic)
            return;
        float speed = Vector3.Dot(rigid.velocity, transform.forward) * 3.6f;
        if (speed > 0)
            transform.Rotate(0, steerInput * steerSpeed * Time.deltaTime, 0);
        speed = motorInput > 0
            ? Mathf.MoveTowards(speed, motorInput * maxSpeed, acceleration * Time.deltaTime)
            : Mathf.MoveTowards(speed, 0, brake * Time.deltaTime);
        rigid.velocity = transform.forward * (speed / 3.6f);
        transform.position += rigid.velocity * Time.deltaTime;
    }
}
