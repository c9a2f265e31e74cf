// Stand-in for the car-controller package: its settings, the opponent's AI component (it does not
// drive here) and the on-screen driving controls whose static gameEnd the race scripts set.
using UnityEngine;

public class RCC_Settings
{
    static RCC_Settings instance;
    public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

public class RCC_AICarController : MonoBehaviour { }

public class RCC_MobileButtons : MonoBehaviour
{
    public static bool gameEnd;

    // A race scene starts with the controls live again.
    void Awake() { gameEnd = false; }
}
