/*
 * Thrown to report that a post-game edit submission is already running for a game.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits.Exceptions
{
    public class PostGameEditsAlreadyInProgressException : Exception
    {
    }
}
