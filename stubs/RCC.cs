// Stand-in for the RCC car physics plug-in: RCC_CarControllerV3 drives its car from the arrow
// keys while canControl is set and its engine runs; under the Drift behaviour a car that steers
// at speed slides and reports it with SendMessage("addSkidScore", points). RCC_Camera follows
// playerCar. RCC_Settings, RCC_CameraConfig and RCC_AICarController: as the game calls them.
using UnityEngine;

public class RCC_Settings : Object
{
    public enum BehaviorType { Racing, Drift }
    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ?? (instance = new RCC_Settings());
    public BehaviorType behaviorType;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true, engineRunning;
    public float engineTorque = 2000f, brakeTorque = 2000f, maxspeed = 220f;
    public float minEngineRPM = 800f, maxEngineRPM = 7000f;
    public float brakeInput;
    // km/h
    public float speed;

    public void KillOrStartEngine() => engineRunning = !engineRunning;

    void Update()
    {
        float dt = Time.deltaTime, throttle = 0f, steer = 0f;
        if (canControl)
        {
            throttle = Input.GetKey(KeyCode.UpArrow) && engineRunning ? 1f : 0f;
            brakeInput = Input.GetKey(KeyCode.DownArrow) ? 1f : 0f;
            steer = (Input.GetKey(KeyCode.RightArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.LeftArrow) ? 1f : 0f);
        }
        // Torque and brake torque in newton metres give km/h gained or lost per second / 100.
        speed += throttle * engineTorque / 100f * dt - Mathf.Clamp01(brakeInput) * brakeTorque / 100f * dt - speed * 0.05f * dt;
        speed = Mathf.Clamp(speed, 0f, maxspeed);
        if (steer != 0 && speed > 1f)
            transform.rotation = transform.rotation * Quaternion.Euler(0, steer * 60f * dt, 0);
        if (steer != 0 && speed > 30f && RCC_Settings.Instance.behaviorType == RCC_Settings.BehaviorType.Drift)
            SendMessage("addSkidScore", (int)(speed / 20f));
        Rigidbody body = GetComponent<Rigidbody>();
        if (body) body.velocity = transform.forward * (speed / 3.6f);
        else transform.position = transform.position + transform.forward * (speed / 3.6f * dt);
    }
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;

    void LateUpdate()
    {
        if (playerCar)
            transform.position = playerCar.position - playerCar.forward * 6f + Vector3.up * 2f;
    }
}

public class RCC_CameraConfig : MonoBehaviour { }

public class RCC_AICarController : MonoBehaviour { }
