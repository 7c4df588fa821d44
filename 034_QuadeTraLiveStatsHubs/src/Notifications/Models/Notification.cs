using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Notifications.Models;

/// <summary>
/// Notification model for communicating with client app.
/// </summary>
[DataContract]
public sealed class Notification
{
    /// <summary>
    /// Gets or sets type of source this message come from.
    /// </summary>
    [DataMember(Name = "source", IsRequired = true)]
    public required NotificationSource Source { get; set; }

    /// <summary>
    /// Gets or sets the type of the notification.
    /// </summary>
    [DataMember(Name = "type", IsRequired = true)]
    public required NotificationType Type { get; set; }
    
    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    [DataMember(Name = "message", IsRequired = true)]
    public required string Message { get; set; }
    
    /// <summary>
    /// Gets or sets the notification creation time.
    /// </summary>
    [DataMember(Name = "utcTime", IsRequired = true)]
    public required DateTime UtcTime { get; set; }

    /// <summary>
    /// Gets or sets the id of the fixture this message was created for or <see langword="null"/> if it is not particular to a specific fixture.
    /// </summary>
    [DataMember(Name = "fixtureId", IsRequired = true)]
    public string FixtureId { get; set; }

    /// <summary>
    /// Gets or sets optional title for the notification.
    /// </summary>
    [DataMember(Name = "title")]
    public string Title { get; set; }
    
    /// <summary>
    /// Gets or sets details for the notification (not message).
    /// </summary>
    [DataMember(Name = "details")]
    public string Details { get; set; }

    /// <summary>
    /// Creates <see cref="Notification"/> based on arguments for application-related notifications.
    /// </summary>
    public static Notification Application(NotificationType type, string message, string fixtureId = null, string title = null, string details = null)
        => Create(NotificationSource.Application, type, message, fixtureId, title, details);
 
 
    /// <summary>
    /// Creates <see cref="Notification"/> based on arguments for System-related notifications.
    /// </summary>
    public static Notification System(NotificationType type, string message, string fixtureId = null, string title = null, string details = null)
        => Create(NotificationSource.System, type, message, fixtureId, title, details);
    
    /// <summary>
    /// Creates <see cref="Notification"/> based on arguments for Game events: Goal, Card, Start-end Match/Period.
    /// </summary>
    public static Notification Game(NotificationType type, string message, string fixtureId = null, string title = null, string details = null)
        => Create(NotificationSource.Game, type, message, fixtureId, title, details);

    /// <summary>
    /// UtcTime is always stamped here from DateTime.UtcNow, so callers of the three factories
    /// cannot supply their own creation time.
    /// </summary>
    private static Notification Create(NotificationSource source, NotificationType type, string message, string fixtureId, string title, string details)
    {
        // The required members must be set in this initializer for it to compile; FixtureId, Title
        // and Details may stay null when the optional arguments are omitted.
        return new Notification
        {
            FixtureId = fixtureId,
            Source = source,
            Type = type,
            Message = message,
            Details = details,
            Title = title,
            UtcTime = DateTime.UtcNow
        };
    }
}
