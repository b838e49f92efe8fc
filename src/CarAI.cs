/*
 * A computer car's driver, beside AIControll. While canControl is set and the component is
 * enabled it drives the car along its facing, gaining speed from maxTorque up to topSpeed.
 */
using UnityEngine;

public class CarAI : MonoBehaviour
{
    public bool canControl;
    public float maxTorque = 500f;
    public float topSpeed = 150f;
    [HideInInspector]
    public float currentSpeed;
    public AudioClip crashSound;

    private Rigidbody body;

    void Start()
    {
        body = GetComponent<Rigidbody>();
    }

    // Speed is in km/h; every 100 of torque adds 1 km/h each second.
    void Update()
    {
        if (!canControl)
            return;
        currentSpeed = Mathf.Min(currentSpeed + maxTorque / 100f * Time.deltaTime, topSpeed);
        body.velocity = transform.forward * (currentSpeed / 3.6f);
    }

    public void playCrash()
    {
        GetComponent<AudioSource>().PlayOneShot(crashSound);
    }
}
