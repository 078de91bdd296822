/*
 * Activity result codes: OK is -1, canceled is 0, first user is 1.
 */
namespace UnityEngine
{
    public enum AdroidActivityResultCodes
    {
        RESULT_OK = -1,
        RESULT_CANCELED = 0,
        RESULT_FIRST_USER = 1,
    }
}
