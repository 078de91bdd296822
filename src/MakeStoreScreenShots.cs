/*
 * Captures numbered PNG screenshots, one per Space press or a burst of eleven when Right Command
 * is pressed. Both paths share _number, so filenames keep rising, for example "3shot.png" then
 * "4shot.png".
 */
using UnityEngine;
using System.Collections;

public class MakeStoreScreenShots : MonoBehaviour
{
    public string screenShotName;

    private int _number = 3;

    IEnumerator bunchShot()
    {
        int startNumber = _number;
        // The loop runs while fewer than 11 shots have been taken since the burst began. Space
        // presses during the burst also raise _number, which ends the burst sooner.
        while (_number - startNumber < 11)
        {
            yield return new WaitForEndOfFrame();
            Application.CaptureScreenshot(_number + screenShotName);
            _number++;
        }
    }

    void Start()
    {
        if (!screenShotName.Contains(".png"))
        {
            screenShotName += ".png";
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightCommand))
        {
            StartCoroutine(bunchShot());
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Application.CaptureScreenshot(_number + screenShotName);
            _number++;
        }
    }
}
