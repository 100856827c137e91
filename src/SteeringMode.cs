/*
 * The steering sources of MyVehicleController, in the order of GameManager.CurrentSteeringMode.
 */
public enum SteeringMode
{
    SteeringWheel,
    Buttons,
    Tilt
}
