/*
 * Passes shoot, zoom and action-camera pause commands to the gun handle and action camera.
 */
using UnityEngine;

public class SniperController : MonoBehaviour
{
    [SerializeField]
    private GunHanddle _gunHandle;
    [SerializeField]
    private AS_ActionCamera _actionCamera;

    public void Initialise(System.Action onShoot)
    {
        _gunHandle.SetShootAction(onShoot);
    }

    public void Zoom(float delta)
    {
        _gunHandle.ZoomAdjust(delta);
    }

    public void SetActionCamPaused(bool paused)
    {
        _actionCamera.paused = paused;
    }

    public void Clear()
    {
        // Resetting zoom, stopping zooming, reloading and unpausing the action camera returns the
        // sniper to its starting state for a new run.
        Zoom(0);
        _gunHandle.CurrentGun.Zooming = false;
        _gunHandle.CurrentGun.Reload();
        SetActionCamPaused(false);
    }
}
