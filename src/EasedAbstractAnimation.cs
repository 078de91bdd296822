/*
 * Runs a subclass's animate coroutine with a chosen ease type and duration. Play sets isPlaying,
 * fires the before-start events and starts the coroutine, and Stop halts every coroutine on this
 * component. Playback can start on its own at Start or on each enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class EasedAbstractAnimation : AbstractAnimation
{
    [SerializeField]
    protected bool onStart;
    [SerializeField]
    protected bool onEnable;
    [SerializeField]
    protected Interpolate.EaseType easeType;
    [SerializeField]
    protected float time;

    public virtual void SetParameters(Interpolate.EaseType easeType, float time)
    {
        this.easeType = easeType;
        this.time = time;
    }

    public override void Stop()
    {
        StopAllCoroutines();
        isPlaying = false;
    }

    protected abstract IEnumerator animate();

    public override void Play()
    {
        isPlaying = true;

        if (events.BeforeStart != null)
            events.BeforeStart.Invoke();
        StartCoroutine(animate());
    }

    protected override void Start()
    {
        // OnEnable runs before Start, so when both flags are set this check keeps the first enable
        // from playing twice.
        if (onStart && !onEnable)
            Play();
    }

    protected virtual void OnEnable()
    {
        if (onEnable)
            Play();
    }
}
