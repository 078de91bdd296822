/*
 * Serializable car control schemes: acceleration, wheel, or buttons, numbered from zero.
 */
namespace Assets.Scripts.CarController
{
    [System.Serializable]
    public enum CarControlType
    {
        ACCELERATION,
        WHEEL,
        BUTTONS,
    }
}
