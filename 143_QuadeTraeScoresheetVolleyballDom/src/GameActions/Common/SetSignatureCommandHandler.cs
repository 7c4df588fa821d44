/*
 * Records a signature on a sign-off action. The handler loads the SignoffGameActionAggregate by
 * fixture and action id, sets the command's signature type to the supplied data URL, and stores
 * the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common
{
    public class SetSignatureCommandHandler : VolleyballCommandHandler<SetSignatureCommand>
    {
        public SetSignatureCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetSignatureCommand command)
        {
            var fixture = Repository.Get<SignoffGameActionAggregate>(command.FixtureId, command.ActionId);

            fixture.SetSignature(command.SignatureType, command.SignatureDataUrl);

            Repository.Store(fixture);
        }
    }
}
