namespace QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

/// <summary>
/// Represents a message from client to server.
/// </summary>
public abstract record MessageBase
{
    /// <summary>
    /// Gets the correlation id of the message.
    /// </summary>
    /// <remarks>
    /// Used to correlate request with response, handled by the server.
    /// </remarks>
    public required Guid CorrelationId { get; init; }

    /// <summary>
    /// Gets the globally unique identifier of the message.
    /// </summary>
    public required Guid MessageId { get; init; }

    /// <summary>
    /// Gets the sender user name.
    /// </summary>
    public required string SenderName { get; init; }

    /// <summary>
    /// Gets the fixture id message is sent to or received from.
    /// </summary>
    public required int FixtureId { get; init; }

    /// <summary>
    /// Gets the UTC timestamp of when message has been queued via broker API.
    /// </summary>
    public required DateTime Timestamp { get; init; }

    /// <summary>
    /// Gets the UTC timestamp of when message has been seen by the user via client API.
    /// </summary>
    public required DateTime? SeenTimestamp
    {
        // This has a setter rather than init, so it can change after construction, for example
        // when the message is later marked seen.
        get => seenTimestamp;
        set => seenTimestamp = value;
    }

    /// <summary>
    /// Gets the UTC timestamp of when message has been delivered to coach space via client API.
    /// </summary>
    public required DateTime? DeliveredTimestamp
    {
        // This is mutable after construction, like SeenTimestamp.
        get => deliveredTimestamp;
        set => deliveredTimestamp = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MessageBase"/> class.
    /// </summary>
    protected MessageBase()
    {
    }

    /// <summary>
    /// Create a copy of a <see cref="MessageBase"/> object.
    /// </summary>
    /// <param name="original">The instance to copy.</param>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    protected MessageBase(MessageBase original)
    {
        // `with` expressions and the derived copy constructors go through here. A new base
        // property must be added, or copies will silently lose it.
        CorrelationId = original.CorrelationId;
        MessageId = original.MessageId;
        SenderName = original.SenderName;
        FixtureId = original.FixtureId;
        Timestamp = original.Timestamp;
        // Assigning the backing fields is equivalent to going through the setters, because those
        // setters have no other logic.
        seenTimestamp = original.SeenTimestamp;
        deliveredTimestamp = original.DeliveredTimestamp;
    }

    /// <summary>
    /// Backing fields keep both timestamps mutable while the other members stay init-only.
    /// </summary>
    private DateTime? seenTimestamp;
    private DateTime? deliveredTimestamp;
}
