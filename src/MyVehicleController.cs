/*
 * Turns on-screen and tilt input into Edy's VehicleStandardInput values every frame: throttle,
 * brake, gear direction and steering. The steering source follows the static
 * GameManager.CurrentSteeringMode set in the main menu and is re-read whenever it changes. The
 * vehicle's layer picks the car or truck steering wheel, and for layer 9 every steering value is
 * negated. UI buttons only set flags; Update turns those flags into values through UpdateRace and
 * UpdateSteer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using EVP;
using Cinemachine;
using UnityStandardAssets.CrossPlatformInput;

public class MyVehicleController : MonoBehaviour
{
    [HideInInspector]
    public VehicleStandardInput vehicleStandardInput;

    [HideInInspector]
    public SoundManager soundManager;
    public GameObject gameManagerObject;




    /// <summary>
    /// The wheel child chosen for the current vehicle; it is set only once a target exists.
    /// </summary>
    private SteeringWheel steeringWheelScript;
    public GameObject SteeringWheelUI;
    public GameObject SteeringButtonsUI;
    public GameObject ForwardGearUI;
    public GameObject ReverseGearUI;
    /// <summary>
    /// Becomes true once the wheel for the target's layer has been picked, so that choice is made
    /// only once.
    /// </summary>
    public bool IsInitialized = false;
    public SteeringMode steeringMode;

    [HideInInspector]
    public bool isRacePressed;
    [HideInInspector]
    public bool isBrakePressed = true;
    [HideInInspector]
    public bool isRightButtonPressed;
    [HideInInspector]
    public bool isLeftButtonPressed;
    [HideInInspector]
    public bool isForward;

    /// <summary>
    /// The last mode applied, compared with the static each frame to detect a change.
    /// </summary>
    private int mySteeringMode;

    /// <summary>
    /// Grows while the throttle is held and resets on release.
    /// </summary>
    private float raceValue;
    private float SteerValue;


    // Use this for initialization
    void Start()
    {
        // Script to be attached to game object
        soundManager = gameManagerObject.GetComponent<SoundManager>();

        // This is for the vehicle controller scripts
        vehicleStandardInput = gameObject.GetComponent<VehicleStandardInput>();


        // The vehicle starts in forward gear.
        ForwardGearUI.SetActive(true);
        ReverseGearUI.SetActive(false);
        isForward = true;
        SetSteeringMode();



    }


    // Update is called once per frame
    void Update()
    {
        if (mySteeringMode != GameManager.CurrentSteeringMode)
        {
            SetSteeringMode();
        }



        // Nothing is driven until the input component has a target vehicle.
        if (vehicleStandardInput.target == null)
        {
            return;
        }
        if (!IsInitialized)
        {


            // Layer 8 uses the first steering wheel child and layer 9 the second; on any other
            // layer no wheel is picked.
            if (vehicleStandardInput.target.gameObject.layer == 8) //CarWheel
            {
                SteeringWheelUI.transform.GetChild(0).gameObject.SetActive(true);
                SteeringWheelUI.transform.GetChild(1).gameObject.SetActive(false);
                steeringWheelScript = SteeringWheelUI.transform.GetChild(0).GetComponent<SteeringWheel>();



            }
            else if (vehicleStandardInput.target.gameObject.layer == 9) //TRuck
            {
                SteeringWheelUI.transform.GetChild(0).gameObject.SetActive(false);
                SteeringWheelUI.transform.GetChild(1).gameObject.SetActive(true);
                steeringWheelScript = SteeringWheelUI.transform.GetChild(1).GetComponent<SteeringWheel>();
            }


            IsInitialized = true;
        }




        UpdateRace();
        UpdateSteer();



    }

    public void UpdateRace()
    {
        // Loop ForwardValue on every 0.1f while true
        if (isRacePressed)
        {
            // Rises by 0.1 per frame, so after ten frames of holding it reaches 1.0; releasing
            // drops it to 0 at once.
            raceValue += 0.1f;
        }
        else
        {
            raceValue = 0f;
        }

        // Only the input for the current gear is written.
        if (isForward)
            vehicleStandardInput.ForwardValue = raceValue;
        else
            vehicleStandardInput.ReverseValue = raceValue;
    }

   

    /// <summary>
    /// Flips the gear, clears the throttle of the gear left and swaps the forward and reverse gear icons.
    /// </summary>
    public void ToggleDirection()
    {
        if (isForward)
        {
            isForward = false;
            vehicleStandardInput.ForwardValue = 0f;
            ForwardGearUI.SetActive(false);
            ReverseGearUI.SetActive(true);
        }
        else
        {
            isForward = true;
            vehicleStandardInput.ReverseValue = 0f;
            ForwardGearUI.SetActive(true);
            ReverseGearUI.SetActive(false);
        }

        
    }

    public void Race(bool isPressed)
    {
        // Any throttle press or release clears the brake.
        vehicleStandardInput.BrakeValue = 0f;
        isRacePressed = isPressed;

        // The engine of the vehicle being raced sounds while the throttle is held; a release stops both.
        int layer = vehicleStandardInput.target == null ? 0 : vehicleStandardInput.target.gameObject.layer;
        soundManager.PlayCarEngineSound(isPressed && layer == 8);   //CarWheel
        soundManager.PlayTruckEngineSound(isPressed && layer == 9); //TRuck

    }

    public void Brake(bool isPressed)
    {
        if (isPressed)
        {
            vehicleStandardInput.BrakeValue = 1f;
        }
        else
        {
            vehicleStandardInput.BrakeValue = 0f;
        }
    }

    public void TiltSteering()
    {


    }

    public void ButtonRightSteering(bool isPressed)
    {
        isRightButtonPressed = isPressed;
    }

    public void ButtonLeftSteering(bool isPressed)
    {
        isLeftButtonPressed = isPressed;
    }

    // Update for steering
    private void UpdateSteer()
    {
        // Checks for the steering wheel or Controllers
        if (steeringMode == SteeringMode.SteeringWheel && SteeringWheelUI != null)
        {
            // Layer 9 reverses the wheel's axis, the same sign rule the other modes use.
            if (vehicleStandardInput.target.gameObject.layer == 9) //TRuck
            {
                vehicleStandardInput.SteerValue = -steeringWheelScript.GetHorizontalAxis();
            }
            else
            {
                vehicleStandardInput.SteerValue = steeringWheelScript.GetHorizontalAxis();
            }
        }
        else if (steeringMode == SteeringMode.Buttons)
        {
            if (isRightButtonPressed)
            {
                // Steering moves 0.1 per frame toward the held side; right wins if both are held,
                // and releasing both recenters it to 0.
                SteerValue = Mathf.Clamp(SteerValue + 0.1f, -1.0f, 1.0f);
            }
            else if (isLeftButtonPressed)
            {

                SteerValue = Mathf.Clamp(SteerValue - 0.1f, -1.0f, 1.0f);
            }
            else
            {
                SteerValue = 0f;
            }

            // Truck steering is negated, as in the other modes.
            if (vehicleStandardInput.target.gameObject.layer == 9) //TRuck
            {
                vehicleStandardInput.SteerValue = -SteerValue;
            }
            else //CarWheel
            {
                vehicleStandardInput.SteerValue = SteerValue;
            }



        }
        else if (steeringMode == SteeringMode.Tilt)
        {
            // Change the steering of the car depending on which position the device is titled
            if (vehicleStandardInput.target.gameObject.layer == 9) //TRuck
            {
                // Device tilt along x drives steering directly.
                vehicleStandardInput.SteerValue = -Input.acceleration.x;
            }
            else //CarWheel
            {
                vehicleStandardInput.SteerValue = Input.acceleration.x;
            }
        }

    }

    /// <summary>
    /// Applies the static steering mode: wheel mode shows the wheel UI, buttons mode shows the
    /// buttons UI, and tilt hides both.
    /// </summary>
    public void SetSteeringMode()
    {


        

        // Resetting the steering wheel
        if (SteeringWheelUI != null)
        {
            // The mode is read only when SteeringWheelUI is set; otherwise mySteeringMode keeps
            // its old value.
            mySteeringMode = GameManager.CurrentSteeringMode;
            // The int is cast to SteeringMode, so the 0 from the main menu maps to whichever
            // member has value 0.
            steeringMode = (SteeringMode)mySteeringMode;

            if (steeringMode == SteeringMode.SteeringWheel)
            {
                SteeringWheelUI.SetActive(true);
                SteeringButtonsUI.SetActive(false);
            }
            else if (steeringMode == SteeringMode.Tilt)
            {
                SteeringWheelUI.SetActive(false);
                SteeringButtonsUI.SetActive(false);
            }
            else if (steeringMode == SteeringMode.Buttons)
            {
                SteeringWheelUI.SetActive(false);
                SteeringButtonsUI.SetActive(true);
            }


        } 

    }


}
