/*
 * Sets the target frame rate once, then removes only this component.
 */
using UnityEngine;

public class SetApplicationFrameRate : MonoBehaviour
{
    [SerializeField]
    private int frameRate;

    private void Start()
    {
        Application.targetFrameRate = frameRate;
        Destroy(this);
    }
}
