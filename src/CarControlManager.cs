/*
 * Maps a chosen steering scheme onto the two global steering flags in RCC_Settings: steering
 * wheel, on-screen buttons (both flags off) or accelerometer.
 */
using UnityEngine;

public class CarControlManager : MonoBehaviour {
	public void SetCarControl( CarControlType controlType ) {
		// Values not listed here change nothing.
		switch( controlType ) {
			case CarControlType.WHEEL:
				RCC_Settings.Instance.useAccelerometerForSteering = false;
				RCC_Settings.Instance.useSteeringWheelForSteering = true;
				break;
			case CarControlType.BUTTONS:
				RCC_Settings.Instance.useAccelerometerForSteering = false;
				RCC_Settings.Instance.useSteeringWheelForSteering = false;
				break;
			case CarControlType.ACCELERATION:
				RCC_Settings.Instance.useAccelerometerForSteering = true;
				RCC_Settings.Instance.useSteeringWheelForSteering = false;
				break;
		}
	}
}
