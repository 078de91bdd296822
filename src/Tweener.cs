/*
 * Coroutine helpers that ease a transform's rotation, position or scale, a sprite or image color,
 * a canvas group alpha, or an anchored position toward a target. Each one builds an easing
 * function with Interpolate.Ease and adds Time.deltaTime to an elapsed time. It maps that time to
 * a progress value t and writes the start value plus t times the change once per frame, while t
 * stays below 1. The start value is read on the first step of the coroutine, not when the
 * enumerator is created. The looped variants never finish on their own, so the caller must stop
 * them.
 */
using System.Collections;
using UnityEngine;

public static class Tweener
{
    /// <summary>
    /// Eases local Euler angles per component from the current angles. The change is a plain
    /// subtraction, so an axis going from 350 to 10 sweeps back 340 degrees rather than forward 20.
    /// </summary>
    public static IEnumerator rotateByEuler(Transform transform, Vector3 to, float rotationTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        var startRotation = transform.localEulerAngles;
        var delta = to - startRotation;

        // Each pass calls the ease with start 0, distance 1 and the elapsed time, so t is the
        // eased fraction of rotationTime. The final write uses t exactly as returned, so the
        // object lands exactly on the target only if the ease returns exactly 1.
        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, rotationTime);
            transform.localEulerAngles = startRotation + delta * t;
            // Yielding null resumes on the next frame, so exactly one write happens per frame.
            yield return null;
        }
    }

    /// <summary>
    /// Never ends: each pass adds delta over rotationTime, so a delta of (0,90,0) turns the object
    /// 90 degrees per pass until the coroutine is stopped.
    /// </summary>
    public static IEnumerator LoopedRotation(Transform transform, Vector3 delta, float rotationTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        while (true)
        {
            float currentTime = 0.0f;
            float t = 0.0f;
            // The angles are read again on every pass, so each pass continues from where the last
            // one stopped instead of snapping back.
            var startRotation = transform.localEulerAngles;

            while (t < 1f)
            {
                currentTime += Time.deltaTime;
                t = function(0f, 1f, currentTime, rotationTime);
                transform.localEulerAngles = startRotation + delta * t;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Moves in local space, so a parented object moves relative to its parent.
    /// </summary>
    public static IEnumerator MoveTo(Transform transform, Vector3 to, float moveTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        var startPosition = transform.localPosition;
        var delta = to - startPosition;

        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, moveTime);
            transform.localPosition = startPosition + delta * t;
            yield return null;
        }
    }

    /// <summary>
    /// Makes exactly two legs: count 1 moves by +length, then direction flips and count 2 moves by
    /// -length. Each leg starts from wherever the previous one ended.
    /// </summary>
    public static IEnumerator PingPong(Transform transform, Vector3 length, float moveTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        int count = 1;
        var function = Interpolate.Ease(easeType);
        var direction = 1;
        while (count <= 2)
        {
            float currentTime = 0.0f;
            float t = 0.0f;
            var startPosition = transform.localPosition;

            while (t < 1f)
            {
                currentTime += Time.deltaTime;
                t = function(0f, 1f, currentTime, moveTime);
                transform.localPosition = startPosition + length * direction * t;
                yield return null;
            }
            // Flipping the direction here makes the second leg reverse the first one.
            direction *= -1;
            count++;
        }
    }

    /// <summary>
    /// Repeats the two-leg round trip forever and waits waitTimeBeforeRepeat seconds after each
    /// round trip. With the default of 0, the next round starts after a single WaitForSeconds
    /// yield.
    /// </summary>
    public static IEnumerator LoopedPingPong(Transform transform, Vector3 length, float moveTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear, float waitTimeBeforeRepeat = 0)
    {
        var function = Interpolate.Ease(easeType);
        while (true)
        {
            int count = 1;
            var direction = 1;
            while (count <= 2)
            {
                float currentTime = 0.0f;
                float t = 0.0f;
                // The position is read again for each leg, so drift from legs that stop short of t
                // equal to 1 builds up across rounds.
                var startPosition = transform.localPosition;

                while (t < 1f)
                {
                    currentTime += Time.deltaTime;
                    t = function(0f, 1f, currentTime, moveTime);
                    transform.localPosition = startPosition + length * direction * t;
                    yield return null;
                }
                direction *= -1;
                count++;
            }
            yield return new WaitForSeconds(waitTimeBeforeRepeat);
        }
    }

    /// <summary>
    /// Scales in local space, with the per-axis change taken once at the start.
    /// </summary>
    public static IEnumerator ScaleTransformTo(Transform transform, Vector3 scaleTo, float time, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        var startScale = transform.localScale;
        var deltaScale = scaleTo - startScale;

        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, time);
            transform.localScale = startScale + deltaScale * t;
            yield return null;
        }
    }

    /// <summary>
    /// Color.Lerp clamps t to the range 0 to 1, so an ease that overshoots stops at the target
    /// color. The transform helpers above use plain vector arithmetic, which does not clamp.
    /// </summary>
    public static IEnumerator LerpSpriteColor(SpriteRenderer renderer, Color to, float lerpTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        var startColor = renderer.color;

        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, lerpTime);
            renderer.color = Color.Lerp(startColor, to, t);
            yield return null;
        }
    }

    /// <summary>
    /// Only alpha changes. The image color is copied once at the start, so any RGB change other
    /// code makes during the fade is overwritten every frame.
    /// </summary>
    public static IEnumerator LerpImageColor(UnityEngine.UI.Image image, float alpha, float time, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        var color = image.color;
        float startAlpha = color.a;

        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, time);
            color.a = Mathf.Lerp(startAlpha, alpha, t);
            image.color = color;
            yield return null;
        }
    }

    /// <summary>
    /// Mathf.Lerp clamps t, so the alpha stays between the start value and the target.
    /// </summary>
    public static IEnumerator CanvasGroupAlpha(CanvasGroup canvasGroup, float alpha, float time, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        float startAlpha = canvasGroup.alpha;

        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, time);
            canvasGroup.alpha = Mathf.Lerp(startAlpha, alpha, t);
            yield return null;
        }
    }

    /// <summary>
    /// Eases a UI element's anchored position, which is relative to its anchors rather than its
    /// world position.
    /// </summary>
    public static IEnumerator RectTransformAnchoredPosition(RectTransform rectTransform, Vector2 to, float moveTime, Interpolate.EaseType easeType = Interpolate.EaseType.Linear)
    {
        var function = Interpolate.Ease(easeType);
        float currentTime = 0.0f;
        float t = 0.0f;
        var startPosition = rectTransform.anchoredPosition;
        var delta = to - startPosition;

        while (t < 1f)
        {
            currentTime += Time.deltaTime;
            t = function(0f, 1f, currentTime, moveTime);
            rectTransform.anchoredPosition = startPosition + delta * t;
            yield return null;
        }
    }
}
