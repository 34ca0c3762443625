using UnityEngine;

/// <summary>
/// A waypoint on the road: cars that reach it drive on to nextTarget, or leave the road where
/// there is none.
/// </summary>
public class VehicleSwitcher : MonoBehaviour
{
    public Transform nextTarget;

    public void AddVehicle(GameObject vehicle)
    {
        if (nextTarget != null)
        {
            vehicle.GetComponent<Car>().target = nextTarget;
        }
        else
        {
            // Destroyed so the Spawner's list frees the slot.
            Destroy(vehicle);
        }
    }
}
