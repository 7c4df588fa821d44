/*
 * Turns one play's tackles, tackling run-outs of bounds, forced fumbles, sacks and grounding
 * hurries into tackle records. Try plays yield none. Each case picks the tackling team, the
 * credited players, a spot and a sack flag, then hands them to GetTackleStatistics. That method
 * returns one solo record, or a primary and an assisted record. Distances are zeroed once
 * possession changes within the play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    public class TackleStatisticsCalculator
    {
        public TackleStatistics[] Calculate(Play play, GameAction[] playActions, FieldRules fieldRules)
        {
            if (play.PlayType == PlayType.Try) return Array.Empty<TackleStatistics>();

            // A Return or Punt anywhere in the play marks possession as switched, and that zeroes
            // the distance for every record built from this play.
            var isPossessionSwitched = playActions.Any(x => x.Type == ActionType.Return || x.Type == ActionType.Punt);

            var tackleStatistics = new List<TackleStatistics>();

            foreach (var action in playActions)
            {
                switch (action)
                {
                    case TackleAction tackleAction:
                        // A tackle action's own TeamId is used as the tackling team. Distance is
                        // also skipped when the play itself is flagged as a possession loss.
                        tackleStatistics.AddRange(
                            GetTackleStatistics(
                                play,
                                tackleAction.TeamId,
                                tackleAction.Tackler,
                                tackleAction.SecondTacklerId,
                                tackleAction.YardLine,
                                false,
                                tackleAction.Id,
                                isPossessionSwitched || play.PossessionLoss,
                                fieldRules));

                        break;
                    case OutOfBoundsAction outOfBoundsAction:

                        // An out-of-bounds action counts only when it is marked as a tackle.
                        // Credit goes to the team opposite the action's team.
                        if (!outOfBoundsAction.Tackle) break;

                        tackleStatistics.AddRange(GetTackleStatistics(
                            play,
                            outOfBoundsAction.TeamId.GetOppositeTeam(),
                            outOfBoundsAction.Tackler,
                            outOfBoundsAction.SecondTacklerId,
                            outOfBoundsAction.YardLine,
                            false,
                            outOfBoundsAction.Id,
                            isPossessionSwitched || play.PossessionLoss,
                            fieldRules));

                        break;
                    case FumbleAction fumbleAction:
                        // Inside the switch this continue just moves to the next action, which is
                        // the same effect as break.
                        if (fumbleAction.NoForce) continue;

                        // Takes the action directly after the fumble, found by matching its Id. If
                        // the fumble is the last action, the result is null.
                        var fumbleRecoverOrOutOfBoundsAction = playActions.SkipWhile(x => x.Id != action.Id)
                                .Skip(1)
                                .FirstOrDefault()
                            as IActionWithYardLine;

                        // Only a recovery or an out-of-bounds action right after the fumble
                        // counts. Its yard line becomes the spot that the distance is measured
                        // from.
                        if (!(fumbleRecoverOrOutOfBoundsAction is RecoverAction) &&
                            !(fumbleRecoverOrOutOfBoundsAction is OutOfBoundsAction)) break;
                        if (fumbleRecoverOrOutOfBoundsAction?.YardLine == null) break;

                        // Credit goes to the player who forced the fumble. If there is none, both
                        // players are null and no record is produced. Unlike the tackle cases, the
                        // play's PossessionLoss flag does not zero the distance here.
                        tackleStatistics.AddRange(GetTackleStatistics(
                            play,
                            fumbleAction.TeamId.GetOppositeTeam(),
                            fumbleAction.ForcedByPlayerId != null
                                ? new PlayerOrTeam(fumbleAction.ForcedByPlayerId.Value)
                                : null,
                            null,
                            fumbleRecoverOrOutOfBoundsAction.YardLine,
                            false,
                            fumbleAction.Id,
                            isPossessionSwitched,
                            fieldRules));
                        break;
                    case PassAction passAction:
                        switch (passAction.Result)
                        {
                            case PassResult.SackFumble:
                            case PassResult.Sack:
                                // This variable holds the sack spot. For a plain Sack, the yard
                                // line of the play's first recovery replaces it when that yard
                                // line exists. A SackFumble always keeps the pass's own spot.
                                var lineOfScrimmage = passAction.YardLine;
                                var passRecoverAction = playActions.OfType<RecoverAction>().FirstOrDefault();

                                if (passAction.Result == PassResult.Sack && passRecoverAction?.YardLine != null)
                                    lineOfScrimmage = passRecoverAction.YardLine;

                                tackleStatistics.AddRange(GetTackleStatistics(
                                    play,
                                    passAction.TeamId.GetOppositeTeam(),
                                    passAction.SackedByPlayerId != null
                                        ? new PlayerOrTeam(passAction.SackedByPlayerId.Value)
                                        : null,
                                    passAction.SackAssistedByPlayerId,
                                    lineOfScrimmage,
                                    true,
                                    passAction.Id,
                                    isPossessionSwitched,
                                    fieldRules));
                                break;
                            case PassResult.Incomplete:
                                // An incomplete pass produces sack-flagged records for the
                                // hurrying players only when the first penalties action holds an
                                // accepted intentional grounding. The spot falls back to the line
                                // of scrimmage when the penalty has no SpottedAt.
                                if (playActions.FirstOrDefault(x => x.Type == ActionType.Penalties) is PenaltiesAction
                                    penaltiesAction && penaltiesAction.HasAcceptedIntentionalGroundingPenalty())
                                    tackleStatistics.AddRange(GetTackleStatistics(
                                        play,
                                        passAction.TeamId.GetOppositeTeam(),
                                        passAction.QbHurriedByPlayerId != null
                                            ? new PlayerOrTeam(passAction.QbHurriedByPlayerId.Value)
                                            : null,
                                        passAction.QbHurriedBySecondPlayerId,
                                        penaltiesAction.SpottedAt ?? play.LineOfScrimmage,
                                        true,
                                        passAction.Id,
                                        isPossessionSwitched,
                                        fieldRules));
                                break;
                        }
                        break;
                }
            }

            return tackleStatistics.ToArray();
        }

        /// <summary>
        /// Produces its records lazily; the AddRange calls in Calculate consume them right away.
        /// The action spot is measured against the line of scrimmage for the tackling team, so all
        /// records from one call share the same distance.
        /// </summary>
        private IEnumerable<TackleStatistics> GetTackleStatistics(
            Play play,
            TeamId tackleTeamId,
            PlayerOrTeam firstPlayerOrTeam,
            long? secondPlayerId,
            YardLine actionYardLine,
            bool sacked,
            Guid actionId,
            bool skipDistanceCalculation,
            FieldRules fieldRules)
        {
            var yardDistance = skipDistanceCalculation
                ? 0
                : actionYardLine.GetDistanceOrDefault(play.LineOfScrimmage, tackleTeamId, fieldRules);

            var secondPlayerOrTeam = secondPlayerId.HasValue ? new PlayerOrTeam(secondPlayerId.Value) : null;

            // Exactly one credited player gives a single solo record. If both are null, nothing is
            // returned.
            if (firstPlayerOrTeam != null && secondPlayerOrTeam == null ||
                firstPlayerOrTeam == null && secondPlayerOrTeam != null)
            {
                var playerOrTeam = firstPlayerOrTeam ?? secondPlayerOrTeam;

                yield return new TackleStatistics(tackleTeamId, playerOrTeam, actionId)
                { Solo = true, Sacked = sacked, Distance = yardDistance };
            }

            // This stops here when at most one player is present. That covers the solo case above
            // and the case with no players.
            if (firstPlayerOrTeam == null || secondPlayerOrTeam == null) yield break;

            // With two players, the first is the primary tackler and both records are marked as
            // assisted.
            yield return new TackleStatistics(tackleTeamId, firstPlayerOrTeam, actionId)
            { PrimaryTackler = true, Assisted = true, Sacked = sacked, Distance = yardDistance };
            yield return new TackleStatistics(tackleTeamId, secondPlayerOrTeam, actionId)
            { Assisted = true, Sacked = sacked, Distance = yardDistance };
        }
    }
}
