/// <summary>
/// Message delivery modes: Reliable 0 and Unreliable 1, by declaration order.
/// </summary>
public enum GP_RTM_MessageType
{
    Reliable,
    Unreliable
}
