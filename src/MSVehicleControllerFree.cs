using UnityEngine;

/// <summary>
/// On the player's bus: its indicator lamps, which GameplayManager's blinks switch through
/// VehicleIndicator. TurnIndicator holds the left and right lamps, ParkingIndicator both hazard lamps.
/// </summary>
public class MSVehicleControllerFree : MonoBehaviour
{
    public static MSVehicleControllerFree VehicleIndicator;

    public GameObject[] TurnIndicator;
    public GameObject[] ParkingIndicator;

    void Awake()
    {
        VehicleIndicator = this;
    }
}
