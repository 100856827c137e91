/*
 * Sits on a level's crane parking spot. When the crane is driven onto it and no car waits there to
 * be lifted (hasCar false), the drive part of the crane task is done and the level's task is
 * complete. The level is found through the PlayerController on the same object.
 */
using UnityEngine;

public class CraneParked : MonoBehaviour
{
    [HideInInspector]
    public bool hasCar;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Crane" && !hasCar)
        {
            GetComponent<PlayerController>().m_levelController.taskComplete = true;
        }
    }
}
