/// <summary>
/// Static holder that exposes one globally shared, assignable AS_Environment field.
/// </summary>
public static class AS_SniperKit
{
    public static AS_Environment Environment;
}
