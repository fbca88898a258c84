// Stand-in for the vehicle controller plugins (Realistic Car Controller and the vehicle controller), a small replacement: only the fields the game sets.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float steerAngle;
    public float maxspeed;
}

public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
