/*
 * Serializable pair of UnityEvents fired before an animation starts and after it ends, so
 * listeners can be set in the inspector or added at runtime by event type.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class AnimationEvents
{
    [SerializeField]
    UnityEvent beforeStart;
    public UnityEvent BeforeStart
    {
        get { return beforeStart; }
    }

    [SerializeField]
    UnityEvent afterEnd;
    public UnityEvent AfterEnd
    {
        get { return afterEnd; }
    }

    public void AddEvent(UnityAction call, AnimationEventType eventType)
    {
        // An event type other than these two cases adds no listener.
        switch (eventType)
        {
            case AnimationEventType.AFTER_END:
                AfterEnd.AddListener(call);
                break;
            case AnimationEventType.BEFORE_START:
                BeforeStart.AddListener(call);
                break;
        }
    }

    /// <summary>
    /// RemoveAllListeners clears only listeners added at runtime; those assigned in the inspector
    /// stay.
    /// </summary>
    public void RemoveAllEvents()
    {
        BeforeStart.RemoveAllListeners();
        AfterEnd.RemoveAllListeners();
    }

    public void RemoveBeforeStartEvents()
    {
        BeforeStart.RemoveAllListeners();
    }

    public void RemoveAfterEndEvents()
    {
        AfterEnd.RemoveAllListeners();
    }
}
