/// <summary>
/// Connection states from unconfigured 0 up to connected 3.
/// </summary>
public enum GPConnectionState
{
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED = 1,
    STATE_CONNECTING = 2,
    STATE_CONNECTED = 3
}
