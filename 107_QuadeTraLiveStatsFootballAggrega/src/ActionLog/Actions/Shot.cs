// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    public sealed class Shot : Action, IInGameShot
    {
        public Shot(int id, Phase phase, TimeSpan time, TeamId teamId, Location shotTakenFrom)
            : base(id, phase, time)
        {
            TeamId = teamId;
            ShotTakenFrom = shotTakenFrom;
        }

        public TeamId TeamId { get; set; }

        public int? PlayerId { get; set; }

        public ShotOutcome? Outcome { get; set; }

        public ShotOutcomeZone? OutcomeZone { get; set; }

        public Location LocationWithinOutcomeZone { get; set; }

        public Location ShotTakenFrom { get; set; }

        public bool? WasSaved { get; set; }

        public bool IsTeamSave { get; set; }

        TeamPlayer IInGameShot.Shooter => new TeamPlayer(TeamId, PlayerId);

        bool IInGameShot.IsShotFromPenaltyAction => false;

        bool IInGameShot.ResultsInGoal => false;

        bool ICanBeSaved.WasSaved => WasSaved == true;
    }
}
