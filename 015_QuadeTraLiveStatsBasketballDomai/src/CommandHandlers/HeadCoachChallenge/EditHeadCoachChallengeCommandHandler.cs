/*
 * Edits an existing head coach challenge through the edit-game-action base. The handler translates
 * clock time, team, outcome and subtype, then passes them with the action id to the fixture.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.HeadCoachChallenge;

public sealed class EditHeadCoachChallengeCommandHandler : EditGameActionCommandHandlerBase<EditHeadCoachChallengeCommand>
{
    public EditHeadCoachChallengeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// All four values are replaced in one call, so the command must carry every field, not just
    /// the changed ones.
    /// </summary>
    protected override void ExecuteEditGameAction(Fixture fixture, EditHeadCoachChallengeCommand command) =>
        fixture.EditHeadCoachChallenge(command.GameActionId, command.ClockTime.Translate(), command.TeamId.Translate(), command.Outcome.Translate(), command.SubType.Translate());
}
