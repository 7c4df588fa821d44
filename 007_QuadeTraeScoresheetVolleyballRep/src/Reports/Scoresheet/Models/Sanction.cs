/*
 * Records one sanction for a report: its outcome, the sanctioned team, an optional player and
 * uniform number, the score when it was given, and the set number. The score starts at zero, so it
 * is set from construction.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class Sanction
{
    public SanctionOutcome Outcome { get; set; }
    public long? SanctionedPlayerId { get; set; }
    public int? SanctionedPlayerUniformNumber { get; set; }
    public TeamId SanctionedTeamId { get; set; }
    public Score SanctionedAtScore { get; set; }
    public int GamesetNumber { get; set; }

    public Sanction()
    {
        SanctionedAtScore = Score.Zero;
    }

    public string GetSanctionCode()
    {
        // The code is the uniform number followed by the first letter of the outcome's enum name.
        // Number 7 with an outcome whose name begins with W gives "7W", and a sanction with no
        // player gives only the letter.
        return $"{SanctionedPlayerUniformNumber}{Outcome.ToString()[0]}";
    }
}
