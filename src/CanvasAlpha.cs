/*
 * Fades a CanvasGroup's alpha toward alphaTo using the inherited ease and duration, then fires the
 * after-end events. Show and Hide set the target to 1 or 0 and turn input on or off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CanvasGroup))]
public class CanvasAlpha : EasedAbstractAnimation
{
    [SerializeField]
    float alphaTo;
    [SerializeField]
    CanvasGroup canvasGroup;

    public void Set(float alpha)
    {
        alphaTo = alpha;
    }

    public void Show()
    {
        // Stopping first ends any fade already running, so two coroutines don't drive the alpha
        // together.
        Stop();

        alphaTo = 1;

        // Input flags change at once, before the fade runs.
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;

        Play();
    }

    public void Hide()
    {
        Stop();

        alphaTo = 0;

        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;

        Play();
    }

    protected override IEnumerator animate()
    {
        yield return StartCoroutine(Tweener.CanvasGroupAlpha(canvasGroup, alphaTo, time, easeType));

        if (events.AfterEnd != null)
            events.AfterEnd.Invoke();
    }

    protected override void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        base.Start();
    }
}
