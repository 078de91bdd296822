/*
 * Animates an Image's fillAmount from one value to another, each frame setting it to from plus the
 * eased fraction of the difference until that fraction reaches 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageFill : EasedAbstractAnimation
{
    [SerializeField]
    Image image;
    [SerializeField]
    float from;
    [SerializeField]
    float to;

    float startFillAmount;

    protected override IEnumerator animate()
    {
        Interpolate.Function ease = Interpolate.Ease(easeType);

        float currentTime = 0;
        float t = 0;
        // Example: from 0.25 and to 1 give a delta of 0.75, so t = 0.5 sets the fill to 0.625.
        float delta = to - from;

        while (t < 1)
        {
            currentTime += Time.deltaTime;
            // Eased fraction of elapsed time over the duration, mapped between 0 and 1.
            t = ease(0, 1, currentTime, time);
            image.fillAmount = from + delta * t;
            yield return null;
        }
    }

    protected override void GetDefaults()
    {
        startFillAmount = image.fillAmount;
    }

    protected override void Awake()
    {
        // Fetched before base.Awake, because its GetDefaults reads this image's fill.
        image = GetComponent<Image>();
        base.Awake();
    }
}
