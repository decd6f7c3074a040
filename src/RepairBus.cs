using UnityEngine;

/// <summary>
/// The script of the repair panel. AdManager hides the panel through instance after the "repair" ad.
/// The panel starts hidden, so Awake runs when it is first shown.
/// </summary>
public class RepairBus : MonoBehaviour
{
    public static RepairBus instance;

    void Awake()
    {
        instance = this;
    }
}
