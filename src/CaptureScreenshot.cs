/*
 * Saves a screenshot to the path in screenshotName each time Space is pressed.
 */
using UnityEngine;

public class CaptureScreenshot : MonoBehaviour
{
    public string screenshotName;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Application.CaptureScreenshot(screenshotName);
        }
    }
}
