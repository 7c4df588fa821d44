/*
 * Handles an edit-challenge command: it loads the existing Challenge by fixture and action id,
 * applies the edit, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge
{
    public class EditChallengeCommandHandler : VolleyballCommandHandler<EditChallengeCommand>
    {
        public EditChallengeCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(EditChallengeCommand command)
        {
            var challenge = Repository.Get<Challenge>(command.FixtureId, command.ActionId);
            // When the four compared fields are unchanged, no event is published, but Store is
            // still called.
            challenge.EditChallenge(command.Challenge, command.IsUserFlagged);
            Repository.Store(challenge);
        }
    }
}
