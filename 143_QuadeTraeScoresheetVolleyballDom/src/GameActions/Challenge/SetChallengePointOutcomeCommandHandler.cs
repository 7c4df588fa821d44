/*
 * Handles a set-point-outcome command: it loads the existing Challenge by fixture and challenge
 * id, sets its point outcome, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge
{
    public class SetChallengePointOutcomeCommandHandler : VolleyballCommandHandler<SetChallengePointOutcomeCommand>
    {
        public SetChallengePointOutcomeCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetChallengePointOutcomeCommand command)
        {
            var challenge = Repository.Get<Challenge>(command.FixtureId, command.ChallengeId);
            // An equal point outcome publishes nothing, though the challenge is still stored.
            challenge.SetChallengePointOutcome(command.PointOutcome);
            Repository.Store(challenge);
        }
    }
}
