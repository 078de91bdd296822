/// <summary>
/// In-app item kinds: consumable, non-consumable, or subscription, numbered from zero.
/// </summary>
public enum AN_InAppType
{
    Consumable,
    NonConsumable,
    Subscription
}
