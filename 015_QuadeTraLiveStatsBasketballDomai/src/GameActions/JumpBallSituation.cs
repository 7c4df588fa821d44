/*
 * Records a jump ball situation with a checked reason, an optional player resolution request, and
 * the team that won. It belongs to no team, and its reported possession is that winning team.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class JumpBallSituation : JumpBall, IGameActionTimeEdit
    {
        public override Team Team => null;

        public ActionSubtypeDto Reason { get; private set; }

        public JumpBallSituationResolutionPlayerRequestDto PlayerResolutionRequest { get; }
        public TeamIdDto TeamWon { get; }

        public JumpBallSituation(int id, GameTime gameTime, ActionSubtypeDto reason, JumpBallSituationResolutionPlayerRequestDto request, TeamIdDto teamWon) : base(id, gameTime)
        {
            PlayerResolutionRequest = request;
            // Going through SetReason applies the same reason check at construction as on later
            // edits, so an invalid reason stops construction.
            SetReason(reason);
            TeamWon = teamWon;
        }

        public void SetReason(ActionSubtypeDto newReason)
        {
            ValidateReason(newReason);
            Reason = newReason;
        }

        public static void ValidateReason(ActionSubtypeDto reason)
        {
            // Only these six jump-ball-situation subtypes are accepted. Any other subtype, such as
            // a foul subtype, raises JumpBallSituationReasonIsInvalid, with null passed to
            // Exception.
            if (reason is not (
                ActionSubtypeDto.JumpBallSituationGameStart or
                ActionSubtypeDto.JumpBallSituationSecondHalfStart or
                ActionSubtypeDto.JumpBallSituationStartOfOvertime or
                ActionSubtypeDto.JumpBallSituationFreeThrowViolation or
                ActionSubtypeDto.JumpBallSituationArrowExhausted or
                ActionSubtypeDto.JumpBallSituationKickBall))
            {
                throw ErrorCode.JumpBallSituationReasonIsInvalid.Exception(null);
            }
        }

        public override TeamIdDto? GetBallPossession()
        {
            // TeamWon is fixed at construction, so changing the reason never changes the reported
            // possession.
            return TeamWon;
        }
    }
}
