/*
 * Enum of external storage categories, from Music through Documents, in order.
 */
using UnityEngine;

public enum AN_ExternalStorageType
{
    Music,
    Podcasts,
    Ringtones,
    Alarms,
    Notifications,
    Pictures,
    Movies,
    Download,
    DCIM,
    Documents,
}
