/*
 * Handles an add-challenge command by creating a Challenge for the fixture's latest gameset,
 * recording the challenged action and caller, and storing it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge;

public class AddChallengeCommandHandler : VolleyballCommandHandler<AddChallengeCommand>
{
    public AddChallengeCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(AddChallengeCommand command)
    {
        var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
        // The gameset number comes from the last gameset found for the fixture, so the challenge
        // is filed under that set.
        var challenge = Domain.GameActions.Challenge.Challenge.AddChallenge(command.FixtureId, gameset.GamesetNumber, command.ChallengedActionId, command.Caller);
        Repository.Store(challenge);
    }

}
