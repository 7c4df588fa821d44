/*
 * Handles a set-reason command: it loads the existing Challenge by fixture and challenge id, sets
 * its reason, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge
{
    public class SetChallengeReasonCommandHandler : VolleyballCommandHandler<SetChallengeReasonCommand>
    {
        public SetChallengeReasonCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetChallengeReasonCommand command)
        {
            var challenge = Repository.Get<Challenge>(command.FixtureId, command.ChallengeId);
            // A reason equal to the current one publishes no event, but Store is still called.
            challenge.SetChallengeReason(command.Reason);
            Repository.Store(challenge);
        }
    }
}
