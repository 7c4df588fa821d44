/*
 * Works out which players to offer by default for kicks. GetLastKickoffKicker finds a team's
 * latest kickoff play through the play service and reads the kicker from that play's action log.
 * The static GetDefaultSnapPlayers builds a fresh DefaultSnapPlayers from a snap, taking each
 * player named on the snap for its formation and falling back to the snap's stored defaults.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public class DefaultPlayersService : IDefaultPlayersService
    {
        private readonly IPlayService playService;
        private readonly IActionService actionService;

        public DefaultPlayersService(IPlayService playService, IActionService actionService)
        {
            Guard.ArgumentNotNull(playService, nameof(playService));
            Guard.ArgumentNotNull(actionService, nameof(actionService));
            this.playService = playService;
            this.actionService = actionService;
        }

        public long? GetLastKickoffKicker(string fixtureId, TeamId teamId)
        {
            // Last by the order GetPlays returns. Null results when the team has no kickoff play,
            // the play has no Kickoff action, or that action is not a KickoffAction.
            var kickoffPlay = playService.GetPlays(fixtureId)
                .LastOrDefault(x => x.TeamId == teamId && x.PlayType == PlayType.Kickoff);

            if (kickoffPlay == null) return null;
            return (actionService.GetPlayActionLog(fixtureId, kickoffPlay.Id)
                    .FirstOrDefault(x => x.Type == ActionType.Kickoff) as KickoffAction)?.KickerId;
        }

        public static DefaultSnapPlayers GetDefaultSnapPlayers(
            SnapAction snap,
            PlayType playType
        )
        {
            // Snap and Try both read snap.DefaultSnapPlayers, so it must be non-null for these
            // play types.
            if (playType == PlayType.Snap)
            {
                var defaultSnapPlayers = new DefaultSnapPlayers
                {
                    FieldGoalKickerId = snap.DefaultSnapPlayers.FieldGoalKickerId,
                    FieldGoalHolderId = snap.DefaultSnapPlayers.FieldGoalHolderId,
                    FieldGoalSnapperId = snap.DefaultSnapPlayers.FieldGoalSnapperId,
                    PuntKickerId = snap.DefaultSnapPlayers.PuntKickerId,
                    PuntSnapperId = snap.DefaultSnapPlayers.PuntSnapperId
                };

                // Only the group matching the formation is overridden; each field falls back to
                // the copied default when the snap leaves that player unset. The extra-point
                // fields are not copied in this branch and stay at their defaults.
                if (snap.Formation == SnapFormation.FieldGoal)
                {
                    defaultSnapPlayers.FieldGoalKickerId = snap.Kicker?.PlayerId ?? defaultSnapPlayers.FieldGoalKickerId;
                    defaultSnapPlayers.FieldGoalHolderId = snap.HolderId ?? defaultSnapPlayers.FieldGoalHolderId;
                    defaultSnapPlayers.FieldGoalSnapperId = snap.LongSnapperId ?? defaultSnapPlayers.FieldGoalSnapperId;
                }

                if (snap.Formation == SnapFormation.Punt)
                {
                    defaultSnapPlayers.PuntKickerId = snap.Punter?.PlayerId ?? defaultSnapPlayers.PuntKickerId;
                    defaultSnapPlayers.PuntSnapperId = snap.LongSnapperId ?? defaultSnapPlayers.PuntSnapperId;
                }

                return defaultSnapPlayers;
            }

            // A try sets only the extra-point fields, using the players on the snap first and the
            // snap's defaults second.
            if (playType == PlayType.Try)
            {
                return new DefaultSnapPlayers
                {
                    XptKickerId = snap.Kicker?.PlayerId ?? snap.DefaultSnapPlayers.XptKickerId,
                    XptHolderId = snap.HolderId ?? snap.DefaultSnapPlayers.XptHolderId,
                    XptSnapperId = snap.LongSnapperId ?? snap.DefaultSnapPlayers.XptSnapperId
                };
            }

            // Any other play type yields an object with every field at its default.
            return new DefaultSnapPlayers();
        }
    }
}
