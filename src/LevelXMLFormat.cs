/// <summary>
/// Constant attribute names for level data: animal count, X and Z range, and car position.
/// </summary>
public struct LevelXMLFormat
{
    public const string ANIMAL_COUNT = "animalCount";
    public const string RANGE_X = "rangeX";
    public const string RANGE_Z = "rangeZ";
    public const string CAR_POSITION = "carPos";
}
