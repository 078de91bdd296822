/// <summary>
/// Push notification service choices: Google, OneSignal, or Parse, numbered from zero.
/// </summary>
public enum AN_PushNotificationService
{
    Google,
    OneSignal,
    Parse
}
