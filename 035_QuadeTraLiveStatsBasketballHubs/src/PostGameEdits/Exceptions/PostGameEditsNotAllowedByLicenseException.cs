/*
 * Thrown when the active license does not permit post-game edits.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.PostGameEdits.Exceptions
{
    public class PostGameEditsNotAllowedByLicenseException : Exception
    {
    }
}
