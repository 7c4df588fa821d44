/*
 * Validates assigning a free kick reason with only the in-progress phase check. The
 * reason-to-player rules of FreeKickValidations.ValidateReason are not registered by this class,
 * so it does not apply them.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    internal class AssignFreeKickReasonCommandValidation : FootballCommandValidation<AssignFreeKickReasonCommand>
    {
        public AssignFreeKickReasonCommandValidation()
           : base()
        {

            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
