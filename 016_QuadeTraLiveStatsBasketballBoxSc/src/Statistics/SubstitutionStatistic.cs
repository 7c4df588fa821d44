/*
 * Records a substitution in the box score: applying an incoming substitution marks that player's
 * entry as entering at the event's period time, and any other substitution type leaves the box
 * score unchanged.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal class SubstitutionStatistic : BoxScoreStatistic
{
    private readonly TeamIdDto _teamId;

    public PlayerSubstitutionDto Substitution { get; set; }

    public SubstitutionStatistic(PlayerSubstitutionDto substitution, TeamIdDto teamId, GameTime time)
        : base(substitution.SubstitutionId, teamId, time)
    {
        Substitution = substitution;
        _teamId = teamId;
    }

    public override void Apply(Model.BoxScore boxScore)
    {
        if (Substitution.Type == SubstitutionTypeDto.In)
        {
            // The null-conditional call does nothing when the box score has no entry for this
            // player on this team, so no exception is thrown.
            boxScore.GetPlayerEntry(_teamId, Substitution.PlayerId)?.TrackSubstitutionIn(Time.PeriodTime);
        }
    }
}
