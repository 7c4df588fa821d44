/*
 * Records the snap that starts a play: the team's yard line, formation, huddle flag and the
 * players in snap roles, plus a miscellaneous fumble and its player. GetPlayerIds lists the
 * snap-role participants for the snapping team only.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class SnapAction : PlayGameAction, IActionWithYardLine, IActionWithOutcome, IActionWithTeam
    {
        public override ActionType Type => ActionType.Snap;

        public YardLine YardLine { get; set; }
        public SnapFormation? Formation { get; set; }
        public bool? IsHuddle { get; set; }
        public bool WasSnapped { get; set; }
        public PlayerOrTeam Kicker { get; set; }
        public PlayerOrTeam Punter { get; set; }
        public long? HolderId { get; set; }
        public long? LongSnapperId { get; set; }
        public long? QbId { get; set; }
        public long? SnapperId { get; set; }
        public ActionType? Outcome { get; set; }
        public TeamId TeamId { get; set; }
        public YardLine HolderPosition { get; set; }
        public bool MiscFumble { get; set; }
        public long? FumbledPlayerId { get; set; }
        public DefaultSnapPlayers DefaultSnapPlayers { get; set; }

        public SnapAction(Guid id, Guid driveId, Guid playId, TeamId teamId) : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

        public TeamId? GetTeam()
        {
            return TeamId;
        }

        /// <summary>
        /// Yields nothing for the other team. For the snapping team, it yields in this order:
        /// kicker and punter when they hold players, then the holder, long snapper, QB and snapper
        /// ids when set. Duplicates are not removed, so one player filling two roles appears twice.
        /// </summary>
        public override IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            if (TeamId != teamId)
                yield break;
            
            if(Kicker?.IsPlayer() == true)
                yield return Kicker.GetPlayerValue();
            if(Punter?.IsPlayer() == true)
                yield return Punter.GetPlayerValue();
            if(HolderId != null)
                yield return HolderId.Value;
            if(LongSnapperId != null)
                yield return LongSnapperId.Value;
            if(QbId != null)
                yield return QbId.Value;
            if(SnapperId != null)
                yield return SnapperId.Value;
        }
    }
}
