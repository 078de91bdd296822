/*
 * Animal animation states: idle, walking, running, died, or None as the last value.
 */
namespace Assets.Scripts.AnimationController
{
    public enum AnimalAnimationState
    {
        Idle,
        Walking,
        Running,
        Died,
        None
    }
}
