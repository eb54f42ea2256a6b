// Stand-in for the car physics package (not the package itself): no physics, only the members
// that StartScript reads and writes.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float engineTorque, maxspeed, steerAngle, highspeedsteerAngle, highspeedsteerAngleAtspeed;
    public Transform point;
}

public class RCC_DashboardInputs : MonoBehaviour
{
}
