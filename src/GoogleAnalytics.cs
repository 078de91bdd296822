/// <summary>
/// The event logger is the IAS manager's IAS_Analytics.
/// </summary>
public static class GoogleAnalytics {
	public static IAS_Analytics Instance { get { return IAS_Manager.Instance.IAS_Log; } }
}
