/*
 * Extends Person with a player's shirt number, captain, starter and goalkeeper flags, position and
 * competition statistics; of these, only IsGoalkeeper can be set after construction.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    using DomainModels = Domain.Events.Setup.Models;

    public sealed class Player : Person
    {
        public string Number { get; init; }

        public bool IsGoalkeeper { get; set; }

        public bool IsCaptain { get; init; }

        public DomainModels.PlayingPosition? Position { get; init; }

        public bool IsStarter { get; init; }

        public Statistics CompetitionStatistics { get; init; }
    }
}
