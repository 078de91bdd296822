/// <summary>
/// Shared constants: a store URL format that takes an app id, short save-key names, a cap of 30
/// shots, and format strings for count pairs, percentages and level root object names.
/// </summary>
public static class Constants
{
    public const string APP_URL_Format = "https://play.google.com/store/apps/details?id={0}";
    public const string MORE_GAMES_URL = "https://play.google.com/store/apps/developer?id=Example%20Studio&hl=ru";

    public const int MAX_SHOOT_COUNT = 30;

    public const string UNLOCKED_LEVEL_SAVE_NAME = "ulsn";
    public const string CAR_CONTROL_TYPE_SAVE_NAME = "cctsn";

    public const string INFO_SHOW_FORMAT = "{0}/{1}";
    public const string ACCURACY_SHOW_FORMAT = "{0}%";

    public const string LEVEL_ROOT_FORMAT = "Level_{0}";
}
