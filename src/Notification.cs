/// <summary>
/// Carries one notification type from a poster to that type's listeners.
/// </summary>
public class Notification
{
    public readonly NotificationTypes type;

    public Notification(NotificationTypes type)
    {
        this.type = type;
    }
}
