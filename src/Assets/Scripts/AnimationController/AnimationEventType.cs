/*
 * Timing of an animation event: before the start or after the end.
 */
namespace Assets.Scripts.AnimationController
{
    public enum AnimationEventType
    {
        BEFORE_START,
        AFTER_END
    }
}
