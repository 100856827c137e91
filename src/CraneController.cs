/*
 * Works the crane in place. Holding Lift raises the car on CraneParking and swings it over the
 * crusher tray (tag CrusherTrayArea); holding Lower, once it hangs over the tray, lets it down into
 * the tray, which completes the level's task. The crane sound plays while a button is held. The
 * level is found through the PlayerController on the same object.
 */
using UnityEngine;

public class CraneController : MonoBehaviour
{
    [HideInInspector]
    public GameObject CraneParking;
    public float liftHeight = 4f;
    public float craneSpeed = 3f;

    private bool isLifting;
    private bool isLowering;

    public void Lift(bool isPressed)
    {
        isLifting = isPressed;
        GetSoundManager().PlayCraneOperateSound(isPressed);
    }

    public void Lower(bool isPressed)
    {
        isLowering = isPressed;
        GetSoundManager().PlayCraneOperateSound(isPressed);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLifting && !isLowering)
        {
            return;
        }
        LevelController levelController = GetComponent<PlayerController>().m_levelController;
        Transform car = levelController.m_Car.transform;
        Vector3 tray = GameObject.FindWithTag("CrusherTrayArea").transform.position;
        Vector3 overTray = tray + Vector3.up * liftHeight;
        float step = craneSpeed * Time.deltaTime;

        if (isLifting)
        {
            // Up to the carrying height first, then across to the tray.
            Vector3 raised = new Vector3(car.position.x, overTray.y, car.position.z);
            car.position = Vector3.Distance(car.position, raised) > 0 ? Vector3.MoveTowards(car.position, raised, step) : Vector3.MoveTowards(car.position, overTray, step);
        }
        else if (car.position.x == tray.x && car.position.z == tray.z && car.position.y > tray.y)
        {
            car.position = Vector3.MoveTowards(car.position, tray, step);
            if (car.position.y == tray.y)
            {
                isLowering = false;
                GetSoundManager().PlayCraneOperateSound(false);
                levelController.taskComplete = true;
            }
        }
    }

    SoundManager GetSoundManager()
    {
        return GetComponent<PlayerController>().m_levelController.GetComponentInParent<SoundManager>();
    }
}
