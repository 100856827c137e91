/*
 * Crushes the car it is given. Crush, from the CrusherUI panel, starts pulling the car to the
 * crusher's center with the crushing sound on; when the car gets there the sound stops and the
 * level's task is complete. The level is found through the PlayerController on the same object.
 */
using UnityEngine;

public class CrusherController : MonoBehaviour
{
    public Transform center;
    [HideInInspector]
    public GameObject car;
    public float crushSpeed = 2f;

    private bool isCrushing;

    public void Crush()
    {
        if (isCrushing || car == null)
        {
            return;
        }
        isCrushing = true;
        GetSoundManager().CarCrusherSound(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isCrushing)
        {
            return;
        }
        car.transform.position = Vector3.MoveTowards(car.transform.position, center.position, crushSpeed * Time.deltaTime);
        if (car.transform.position.x == center.position.x && car.transform.position.y == center.position.y && car.transform.position.z == center.position.z)
        {
            isCrushing = false;
            car = null;
            GetSoundManager().CarCrusherSound(false);
            GetComponent<PlayerController>().m_levelController.taskComplete = true;
        }
    }

    SoundManager GetSoundManager()
    {
        return GetComponent<PlayerController>().m_levelController.GetComponentInParent<SoundManager>();
    }
}
