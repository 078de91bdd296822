/// <summary>
/// Post outcomes: OK first, then missing application, cancel, version error, and exception.
/// </summary>
public enum InstagramPostResult  {

	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
