/*
 * Handles a set-caller command: it loads the existing Challenge by fixture and challenge id, sets
 * its caller, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge
{
    public class SetChallengeCallerCommandHandler : VolleyballCommandHandler<SetChallengeCallerCommand>
    {
        public SetChallengeCallerCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetChallengeCallerCommand command)
        {
            var challenge = Repository.Get<Challenge>(command.FixtureId, command.ChallengeId);
            // An unchanged caller publishes no event, yet the challenge is still passed to Store.
            challenge.SetChallengeCaller(command.Caller);
            Repository.Store(challenge);
        }
    }
}
