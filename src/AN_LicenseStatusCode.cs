/// <summary>
/// Three license check outcomes: allow, don't allow, or an error.
/// </summary>
public enum AN_LicenseStatusCode
{
    RESULT_ALLOW,
    RESULT_DONTALLOW,
    RESULT_ERROR
}
