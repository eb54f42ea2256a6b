/*
 * Builds the race scene from the choices saved by the menu. It creates the level prefab at index
 * map, then the car prefab at index car on that level's start point. The car's RCC controller is
 * then tuned from its stored upgrade levels, and the follow camera is pointed at the car a moment
 * later.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class StartScript : MonoBehaviour
{

    /// <summary>
    /// Level and LevelStartPoint are indexed by the saved map (0 to 5), and Car by the saved car (0
    /// to 6), so each array needs that many entries.
    /// </summary>
    public GameObject[] Level = new GameObject[6];
    public GameObject[] LevelStartPoint = new GameObject[6];
    public GameObject[] Car = new GameObject[7];
    public GameObject car;
    RCC_CarControllerV3 RccCar;

    public RCC_DashboardInputs rcc_input;

    public Transform[] CamPos = new Transform[7];
    public SmoothFollow sf;

    /// <summary>
    /// Makes the SmoothFollow camera follow the controller's point transform, not the car's root
    /// object.
    /// </summary>
    void SetCameraTarget()
    {
        sf.SetTarget = car.GetComponent<RCC_CarControllerV3>().point;
    }

    private void Start()
    {
        Instantiate(Level[PlayerPrefs.GetInt("map")], Vector3.zero, Quaternion.identity);

        car = Instantiate(Car[PlayerPrefs.GetInt("car")], LevelStartPoint[PlayerPrefs.GetInt("map")].transform.position, Quaternion.identity);

        RccCar = car.GetComponent<RCC_CarControllerV3>();

        // Each car has its own base values. Every power level adds 100 to engineTorque and every
        // speed level adds 10 to maxspeed. For example, car 0 with power 4 and speed 10 gets
        // torque 3900 and maxspeed 150. The high-speed steer angle is half of steerAngle and takes
        // effect from two thirds of maxspeed.
        if (PlayerPrefs.GetInt("car") == 0)
        {
            RccCar.engineTorque = 3500 + (PlayerPrefs.GetInt("car0.power")) * 100;
            RccCar.maxspeed = 50 + (PlayerPrefs.GetInt("car0.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        if (PlayerPrefs.GetInt("car") == 1)
        {
            RccCar.engineTorque = 3750 + (PlayerPrefs.GetInt("car1.power")) * 100;
            RccCar.maxspeed = 55 + (PlayerPrefs.GetInt("car1.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        if (PlayerPrefs.GetInt("car") == 2)
        {
            RccCar.engineTorque = 4000 + (PlayerPrefs.GetInt("car2.power")) * 100;
            RccCar.maxspeed = 60 + (PlayerPrefs.GetInt("car2.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        if (PlayerPrefs.GetInt("car") == 3)
        {
            RccCar.engineTorque = 4250 + (PlayerPrefs.GetInt("car3.power")) * 100;
            RccCar.maxspeed = 70 + (PlayerPrefs.GetInt("car3.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        if (PlayerPrefs.GetInt("car") == 4)
        {
            RccCar.engineTorque = 4500 + (PlayerPrefs.GetInt("car4.power")) * 100;
            RccCar.maxspeed = 80 + (PlayerPrefs.GetInt("car4.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        if (PlayerPrefs.GetInt("car") == 5)
        {
            RccCar.engineTorque = 4500 + (PlayerPrefs.GetInt("car5.power")) * 100;
            RccCar.maxspeed = 90 + (PlayerPrefs.GetInt("car5.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        if (PlayerPrefs.GetInt("car") == 6)
        {
            RccCar.engineTorque = 5000 + (PlayerPrefs.GetInt("car6.power")) * 100;
            RccCar.maxspeed = 100 + (PlayerPrefs.GetInt("car6.speed")) * 10;
            RccCar.highspeedsteerAngleAtspeed = RccCar.maxspeed / 3 * 2;
            RccCar.highspeedsteerAngle = RccCar.steerAngle * 0.5f;
        }

        // Invoke finds the method by its name string, so renaming SetCameraTarget means changing
        // this string too.
        Invoke("SetCameraTarget", 0.1f);
    }
}
