/// <summary>
/// The kinds of notification that listeners subscribe to and posts carry.
/// </summary>
public enum NotificationTypes
{
    onscoreloaded,
    ongrantgems,
    ongrantcoins
}
