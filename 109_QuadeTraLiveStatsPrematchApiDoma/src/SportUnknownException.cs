/*
 * Exception for an unknown sport ID; the message fills the public template's {0}, so sport 7 ends
 * with "SportId: 7".
 */
using System;

namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    public sealed class SportUnknownException : Exception
    {
        public const string SportUnknownSupported = "Sport provided is unknown. SportId: {0}";

        public SportUnknownException(long sportId) : base(string.Format(SportUnknownSupported, sportId))
        {
        }
    }
}
