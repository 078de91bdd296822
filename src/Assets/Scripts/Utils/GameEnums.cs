/*
 * Game-wide enums: the two game modes, the UI screens in declared order, and body or head hit
 * types.
 */
namespace Assets.Scripts.Utils
{
    public enum GameMode
    {
        CAR,
        SNIPER,
    }

    public enum GameUiScreen
    {
        INITIAL,
        LEVEL_SELECTION,
        GAME_PLAY,
        PAUSE,
        PRE_CLOSE,
        WON,
        GAME_OVER,
    }

    public enum HitType
    {
        BODY,
        HEAD,
    }
}
