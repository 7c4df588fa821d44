using System.Text;

namespace QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

/// <summary>
/// Represents a chat message.
/// </summary>
public sealed record ChatMessage : MessageBase
{
    /// <summary>
    /// Gets the body of the message.
    /// </summary>
    public required string Body { get; init; }

    /// <summary>
    /// There is no explicit copy constructor, so the compiler-generated one copies Body. The
    /// separator logic matches the other message records.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("Body = ");
        builder.Append(Body);
        return true;
    }
}
