namespace SydaBex.Models
{
    /// <summary>
    /// Notification states, stored by name in Notifications.State.
    /// </summary>
    public enum States
    {
        New,
        Dismiss,
        Deleted
    }
}
