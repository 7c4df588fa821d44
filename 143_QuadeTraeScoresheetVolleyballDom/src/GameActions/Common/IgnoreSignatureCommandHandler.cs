/*
 * Marks one signature type on a sign-off action as ignored. The handler loads the
 * SignoffGameActionAggregate by fixture and action id, applies IgnoreSignature for the command's
 * type, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common
{
    public class IgnoreSignatureCommandHandler : VolleyballCommandHandler<IgnoreSignatureCommand>
    {
        public IgnoreSignatureCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(IgnoreSignatureCommand command)
        {
            var fixture = Repository.Get<SignoffGameActionAggregate>(command.FixtureId, command.ActionId);

            fixture.IgnoreSignature(command.SignatureType);

            Repository.Store(fixture);
        }
    }
}
