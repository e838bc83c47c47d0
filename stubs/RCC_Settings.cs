// Stand-in for the car controller asset's settings (RCC_Settings): the one setting src/ switches.
public class RCC_Settings
{
    static RCC_Settings settings;
    public static RCC_Settings Instance => settings ?? (settings = new RCC_Settings());

    public bool useSteeringWheelForSteering;
}
