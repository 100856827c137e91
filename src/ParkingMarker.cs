/*
 * A drive task's parking marker (crusher, car or dumper parking). The task is complete when the
 * vehicle the player is driving, the target of the level's VehicleStandardInput, reaches it. The
 * level is found through the PlayerController on the same object.
 */
using UnityEngine;
using EVP;

public class ParkingMarker : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        LevelController levelController = GetComponent<PlayerController>().m_levelController;
        VehicleController target = levelController._MyVehicleManagerObject.GetComponent<VehicleStandardInput>().target;
        if (target != null && other.gameObject == target.gameObject)
        {
            levelController.taskComplete = true;
        }
    }
}
