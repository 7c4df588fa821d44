using System;
namespace QuadeTra.LiveStats.PostGameEdit.Exceptions;

/// <summary>
/// Represents an exception when Post Game Edits are currently in progress
/// </summary>
public sealed class PostGameEditInProgressException : Exception
{
    /// <inheritdoc />
    public PostGameEditInProgressException(string message)
        : base(message)
    {
    }
}
