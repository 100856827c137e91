/*
 * The on-screen steering wheel. Drag turns it to an angle within maximumSteeringAngle; once released,
 * Update turns it back to the centre at wheelReleasedSpeed degrees a second. GetHorizontalAxis gives
 * the angle as -1 to 1.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    public float maximumSteeringAngle = 200f;
    public float wheelReleasedSpeed = 300f;

    private float wheelAngle;
    private bool wheelBeingHeld;

    // Update is called once per frame
    void Update()
    {
        if (!wheelBeingHeld)
        {
            wheelAngle = Mathf.MoveTowards(wheelAngle, 0f, wheelReleasedSpeed * Time.deltaTime);
        }
        transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
    }

    public void Drag(float angle)
    {
        wheelBeingHeld = true;
        wheelAngle = Mathf.Clamp(angle, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public void Release()
    {
        wheelBeingHeld = false;
    }

    public float GetHorizontalAxis()
    {
        return wheelAngle / maximumSteeringAngle;
    }
}
