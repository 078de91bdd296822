/*
 * Base for components that play an animation and fire listeners kept in a serialized
 * AnimationEvents object, which the event methods pass calls on to. Subclasses implement Play and
 * Stop and keep isPlaying current, while Awake calls GetDefaults and OnDisable calls Reset.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class AbstractAnimation : MonoBehaviour
{
    [SerializeField]
    protected AnimationEvents events;

    protected bool isPlaying = false;
    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    public abstract void Play();
    public abstract void Stop();

    public void AddEvent(UnityAction call, AnimationEventType eventType)
    {
        events.AddEvent(call, eventType);
    }

    public void RemoveAllEvents()
    {
        events.RemoveAllEvents();
    }

    public void RemoveBeforeStartEvents()
    {
        events.RemoveBeforeStartEvents();
    }

    public void RemoveAfterEndEvents()
    {
        events.RemoveAfterEndEvents();
    }

    public virtual void Reset()
    {

    }

    protected virtual void GetDefaults()
    {

    }

    /// <summary>
    /// Calls GetDefaults at Awake, so subclasses can record starting values before any playback
    /// begins in Start.
    /// </summary>
    protected virtual void Awake()
    {
        GetDefaults();
    }

    protected virtual void Start()
    {

    }

    protected virtual void OnDisable()
    {
        Reset();
    }
}
