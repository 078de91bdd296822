/*
 * Turns a single-finger or mouse drag into aim directions for the required FPSController.
 */
using UnityEngine;

[RequireComponent(typeof(FPSController))]
public class PlayerController : MonoBehaviour
{
    private FPSController _fpsMotor;
    private Vector3 _mousePos;

    private void Start()
    {
        _fpsMotor = GetComponent<FPSController>();
    }

    private void Update()
    {
        // Two or more touches are ignored, so multi-finger gestures never aim.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _mousePos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0) && !IsMouseOverUI())
        {
            // Only the direction reaches Aim: a drag of (30,40) pixels becomes (0.6,0.8). The
            // start point is reset each frame, so each delta covers one frame.
            Vector2 dragDelta = Input.mousePosition - _mousePos;

            _fpsMotor.Aim(dragDelta.normalized);

            _mousePos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Aim receives zero on release, which ends aiming.
            _fpsMotor.Aim(Vector2.zero);
        }
    }

    private bool IsMouseOverUI()
    {
        var eventSystem = UnityEngine.EventSystems.EventSystem.current;

        // Only touches are checked, so with a plain mouse and no touches the answer is always
        // false.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (eventSystem.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
