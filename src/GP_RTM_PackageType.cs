/// <summary>
/// Package delivery types with explicit values: reliable 0, unreliable 1.
/// </summary>
public enum GP_RTM_PackageType
{
    RELIABLE = 0,
    UNRELIABLE = 1
}
