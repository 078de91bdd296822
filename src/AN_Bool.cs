/// <summary>
/// Two-valued enum for yes or no answers, Yes first and No second.
/// </summary>
public enum AN_Bool
{
    Yes,
    No
}
