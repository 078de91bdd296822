/// <summary>
/// Gender values: Unknown 0, Male 1, Female 2, with explicit numbers.
/// </summary>
public enum GoogleGender
{
	Unknown = 0,
	Male = 1,
	Female = 2
}
