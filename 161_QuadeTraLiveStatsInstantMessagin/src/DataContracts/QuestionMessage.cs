using System.Text;

using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;

/// <summary>
/// Represents a message from client to server.
/// </summary>
public sealed record QuestionMessage : MessageBase
{
    /// <summary>
    /// Gets the question contents.
    /// </summary>
    public required PredefinedQuestion Question { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="QuestionMessage"/> class.
    /// </summary>
    public QuestionMessage()
    {
    }

    /// <summary>
    /// Create a copy of a <see cref="QuestionMessage"/> object.
    /// </summary>
    /// <param name="original">The instance to copy.</param>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    private QuestionMessage(QuestionMessage original) : base(original)
    {
        // The base copy constructor handles the shared members, and this one copies only Question.
        // Any new property must be added here too.
        Question = original.Question;
    }

    /// <summary>
    /// Appends Question after the base members, with a separator only when the base printed
    /// something.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("Question = ");
        builder.Append(Question.ToString());
        return true;
    }
}
