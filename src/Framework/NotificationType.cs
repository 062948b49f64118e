/// <summary>
/// Notification categories, with Sounds as the only member.
/// </summary>
public enum NotificationType
{
    Sounds,
}
