/*
 * Records a pass attempt and its result, splitting participants into the passing team and the
 * defenders. Four computed flags report a player that the result or a set flag calls for but that
 * is still blank. EndsPlay and GetPlayerIds read the same Result and player fields.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class PassAction : PlayGameAction, IActionWithOutcome, IActionWithPlayer, IActionWithYardLine, IActionWithTeam,
        IPlayEndingAction
    {
        public override ActionType Type => ActionType.Pass;

        public PlayerOrTeam PlayerOrTeam { get; set; }

        public ActionType? Outcome { get; set; }

        public Direction? Direction { get; set; }
        
        public PassResult? Result { get; set; }

        public long? ReceiverId { get; set; }

        public YardLine YardLine { get; set; }

        public bool IsQbHurried { get; set; }

        public long? QbHurriedByPlayerId { get; set; }

        public long? QbHurriedBySecondPlayerId { get; set; }


        public bool IsBrokenUp { get; set; }
        public long? BrokenUpByPlayerId { get; set; }

        public long? InterceptedByPlayerId { get; set; }

        public long? SackedByPlayerId { get; set; }

        public long? SackAssistedByPlayerId { get; set; }

        public bool NoTarget { get; set; }

        public bool Dropped { get; set; }


        /// <summary>
        /// Not nullable because it is required to know whether this is an Offense Pass or a Defense Pass
        /// </summary>
        public TeamId TeamId { get; set; }


        /// <summary>
        /// A completion or incompletion needs a receiver unless NoTarget is set. For example,
        /// Result Complete, NoTarget false and ReceiverId null gives true, while a sack or a null
        /// Result never does.
        /// </summary>
        public bool IsReceiverMissing =>
            !NoTarget && Result.In(PassResult.Complete, PassResult.Incomplete) && ReceiverId == null;

        /// <summary>
        /// Either hurrier satisfies the check, so a second hurrier alone counts as filled in.
        /// </summary>
        public bool IsQbHurryPlayerMissing => IsQbHurried && QbHurriedByPlayerId == null && QbHurriedBySecondPlayerId == null;

        /// <summary>
        /// As with the hurry check, this check and the interceptor check fire only when the flag or
        /// result that calls for the player is present.
        /// </summary>
        public bool IsBrokenUpPlayerMissing => IsBrokenUp && BrokenUpByPlayerId == null;

        public bool IsInterceptorMissing => Result == PassResult.Intercepted && InterceptedByPlayerId == null;

        public PassAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }
        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Incomplete, sack and spike end the play; completions and interceptions leave
        /// it live for a following action; a null Result never ends it.
        /// </summary>
        public bool EndsPlay(TeamId playTeam)
        {
            return Result.In(PassResult.Incomplete, PassResult.Sack, PassResult.Spike);
        }

        /// <summary>
        /// The passing team gets the passer, when PlayerOrTeam holds a player, and then the
        /// receiver. Any other team gets the hurriers, the breaker-up, the interceptor and the
        /// sackers in that order. Nulls are skipped and IDs are not deduplicated, so a player
        /// recorded as both hurrier and sacker appears twice.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId == teamId)
            {
                if (PlayerOrTeam?.IsPlayer() == true)
                {
                    yield return PlayerOrTeam.GetPlayerValue();
                }

                if (ReceiverId != null) yield return ReceiverId.Value;
            }
            else
            {
                if (QbHurriedByPlayerId != null) yield return QbHurriedByPlayerId.Value;
                if (QbHurriedBySecondPlayerId != null) yield return QbHurriedBySecondPlayerId.Value;
                if (BrokenUpByPlayerId != null) yield return BrokenUpByPlayerId.Value;
                if (InterceptedByPlayerId != null) yield return InterceptedByPlayerId.Value;
                if (SackedByPlayerId != null) yield return SackedByPlayerId.Value;
                if (SackAssistedByPlayerId != null) yield return SackAssistedByPlayerId.Value;
            }
        }
    }
}
