/*
 * Handles a set-outcome command: it loads the existing Challenge by fixture and challenge id, sets
 * its outcome, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge
{
    public class SetChallengeOutcomeCommandHandler : VolleyballCommandHandler<SetChallengeOutcomeCommand>
    {
        public SetChallengeOutcomeCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetChallengeOutcomeCommand command)
        {
            var challenge = Repository.Get<Challenge>(command.FixtureId, command.ChallengeId);
            // If the outcome is already equal, no event is published, but Store still runs.
            challenge.SetChallengeOutcome(command.Outcome);
            Repository.Store(challenge);
        }
    }
}
