// Stand-in for the car-physics asset (RCC): a small car model of its own and a following camera.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public float engineTorque = 300;
    public float brakeInput;
    public float maxEngineRPM = 7000;
    public float engineRPM = 1000;
    public int currentGear;
    public int totalGears = 5;
    int lastGear;

    // Full throttle while controllable: the engine climbs faster with more torque and slower in a
    // higher gear, up to a limiter 500 RPM over the maximum; otherwise it falls back to idle.
    void Update()
    {
        engineRPM *= (lastGear + 1f) / (currentGear + 1f);
        lastGear = currentGear;
        engineRPM = canControl ? Math.Min(engineRPM + engineTorque * 8 / (currentGear + 1) * Time.deltaTime, maxEngineRPM + 500)
            : Math.Max(engineRPM - 4000 * Time.deltaTime, 1000);
        float speed = canControl ? engineRPM * (currentGear + 1) / 700 * (1 - brakeInput) : 0;
        transform.position += new Vector3(0, 0, speed * Time.deltaTime);
    }
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;

    void Update()
    {
        if (playerCar != null) transform.position = playerCar.position + new Vector3(0, 2, -6);
    }
}
