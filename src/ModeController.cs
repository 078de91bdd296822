/*
 * Switches the player between driving the car and the sniper view by toggling objects and moving
 * the sniper rig to the car's player marker. Awake locates the marker and car camera by tag.
 * CanSwitch is the ground check for deciding whether switching is allowed.
 */
using UnityEngine;

public class ModeController : MonoBehaviour
{
    [SerializeField]
    private GameObject _carParent;
    [SerializeField]
    private GameObject _sniperParent;
    [SerializeField]
    private Transform _sniper;
    [SerializeField]
    private Transform _car;

    private GameObject _carCamera;
    private Transform _playerPositionTransform;

    public bool CanSwitch
    {
        get
        {
            RaycastHit hit;
            // True only when the ground directly below the car is less than 1 unit away; with
            // nothing below it, the result is false.
            if(Physics.Raycast(_car.position, Vector3.down, out hit))
            {
                return hit.distance < 1;
            }
            return false;
        }
    }

    public void SwitchMode(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.CAR:
                _sniperParent.SetActive(false);
                _carCamera.SetActive(true);
                break;
            case GameMode.SNIPER:
                // The sniper rig is moved to the marker and takes only its yaw, keeping the
                // sniper's own pitch and roll. The car's velocity is zeroed so it doesn't keep
                // rolling while unattended.
                _sniperParent.transform.position = _playerPositionTransform.position;
                _sniper.rotation = Quaternion.Euler(_sniper.eulerAngles.x, _playerPositionTransform.eulerAngles.y, _sniper.eulerAngles.z);
                _sniperParent.SetActive(true);
                _carCamera.SetActive(false);
                _car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                break;
        }
    }

    private void Awake()
    {
        _playerPositionTransform = GameObject.FindGameObjectWithTag("PlayerPosition").transform;
        _carCamera = GameObject.FindGameObjectWithTag("RCCMainCamera");
    }
}
