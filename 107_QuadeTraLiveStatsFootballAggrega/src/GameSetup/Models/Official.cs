/*
 * A person acting as a match official, tagged with an official type.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public sealed class Official : Person
    {
        public OfficialType Type { get; init; }
    }
}
