/*
 * Image formats for camera output: JPG is 0 and PNG is 1.
 */
using UnityEngine;

public enum AndroidCameraImageFormat {

    JPG,
    PNG
}
