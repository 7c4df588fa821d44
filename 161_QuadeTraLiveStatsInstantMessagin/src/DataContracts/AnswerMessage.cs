using System.Text;

using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

/// <summary>
/// Represents a message from client to server.
/// </summary>
public sealed record AnswerMessage : MessageBase
{
    /// <summary>
    /// Gets the answer contents.
    /// </summary>
    public required PredefinedAnswer Answer { get; init; }

    /// <summary>
    /// Gets the id of the question this answer replies to.
    /// </summary>
    public required string QuestionId { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AnswerMessage"/> class.
    /// </summary>
    public AnswerMessage()
    {
    }

    /// <summary>
    /// Create a copy of a <see cref="AnswerMessage"/> object.
    /// </summary>
    /// <param name="original">The instance to copy.</param>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    private AnswerMessage(AnswerMessage original) : base(original)
    {
        // Every property must be copied here, because `with` expressions use this constructor. A
        // new property left out would be dropped from copies.
        Answer = original.Answer;
        QuestionId = original.QuestionId;
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        // The base returns true only when it wrote members, so the separator goes in only then.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        // QuestionId is appended as is, and a null value prints nothing.
        builder.Append("Answer = ");
        builder.Append(Answer.ToString());
        builder.Append(", QuestionId = ");
        builder.Append(QuestionId);
        return true;
    }
}
