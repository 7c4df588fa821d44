/*
 * Builds the scoresheet model for one fixture from its shared action value and renders it with a
 * Razor template to give the report body HTML. GetAllGamesetDetails goes through set numbers 1 to
 * the ruleset's set count. For each set, GetGamesetDetails walks that set's actions in log order
 * and hands each one to a typed handler that fills in one GamesetDetails. Order matters: a coin
 * toss sets the first serving team, the lineup reads it to build player spots, and rallies and
 * sanctions then add service rounds to those spots. Match-level end time, winner and both
 * signature sets are filled in directly on the report model.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Extensions.Logging;
using RazorLight;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet;

[ExcludeFromCodeCoverage]
public class ScoresheetReportGenerator : ReportGeneratorBase
{
    /// <summary>
    /// Template key given to the RazorLight engine; the model built by CreateModel is rendered
    /// against it.
    /// </summary>
    private const string ReportTemplateName = "Reports.Scoresheet.ScoresheetReportModelTemplate.cshtml";

    public ScoresheetReportGenerator(
        ILogger logger,
        ISharedActionAggregator actionAggregator,
        IReportPdfGenerator reportPdfGenerator,
        IRazorLightEngine razorLightEngine)
        : base(logger, actionAggregator, reportPdfGenerator, razorLightEngine)
    {
    }

    protected override string ReportName => "Scoresheet";
    protected override ReportType ReportType => ReportType.Scoresheet;

    protected override Task<string> GenerateReportBodyHtml(string fixtureId)
    {
        // The model is fully built before rendering starts, so every handler runs before the
        // template sees any data.
        var model = CreateModel(fixtureId);
        return RazorLightEngine.CompileRenderAsync(ReportTemplateName, model);
    }

    private ScoresheetReport CreateModel(string fixtureId)
    {
        var sharedValue = ActionAggregator.GetSharedValue(fixtureId);

        var report = new ScoresheetReport
        {
            Discipline = sharedValue.Setup.Ruleset.DisciplineType,
            SharedValue = sharedValue,
            GamesetDetails = GetAllGamesetDetails(sharedValue)
        };

        // Only the first coin toss in the log supplies the pre-match signatures. With no coin toss
        // the null passes through to HandleSignatures, which then adds nothing.
        var coinTossAction = sharedValue.ActionLog.Actions.OfType<CoinTossAction>().FirstOrDefault();
        HandleSignatures(coinTossAction?.Signatures, report.PreMatchSignatures);

        // This overload takes the report, so a missing or unfinished end-match action leaves the
        // match end time, winner and post-match signatures unset.
        var endMatchAction = sharedValue.ActionLog.Actions.OfType<EndMatchAction>().FirstOrDefault();
        HandleEndMatchAction(endMatchAction, report);

        return report;
    }

    private Dictionary<int, GamesetDetails> GetAllGamesetDetails(ISharedActionValue sharedValue)
    {
        var allGamesetDetails = new Dictionary<int, GamesetDetails>();
        // Sets are counted from 1 up to and including the ruleset's NumberOfSets. Actions carrying
        // a higher set number never reach the report.
        for (var gamesetNumber = 1; gamesetNumber <= sharedValue.Setup.Ruleset.NumberOfSets; gamesetNumber++)
        {
            var gamesetDetails = GetGamesetDetails(sharedValue, gamesetNumber);

            // A null result means the set has no actions and no ended-set entry on the scoreboard,
            // so it gets no dictionary key at all.
            if (gamesetDetails != null)
            {
                allGamesetDetails[gamesetNumber] = gamesetDetails;
                // The set is stored before GetTeamAId is called, so that call sees the set being
                // added.
                gamesetDetails.TeamAId = allGamesetDetails.GetTeamAId();
            }
        }

        return allGamesetDetails;
    }

    private GamesetDetails GetGamesetDetails(ISharedActionValue sharedActionValue, int gamesetNumber)
    {
        // The first action carrying this set number is where the walk starts.
        var gameAction = sharedActionValue.ActionLog.Actions.FirstOrDefault(x => x.GamesetNumber == gamesetNumber);

        if (gameAction == null)
        {
            return HandleGamesetWithoutActions(sharedActionValue, gamesetNumber);
        }

        var gamesetDetails = new GamesetDetails(gamesetNumber);
        // The walk stops at the first action that belongs to another set. Actions of this set that
        // come after it in the log are never visited.
        for (; gameAction != null && gameAction.GamesetNumber == gamesetNumber; gameAction = sharedActionValue.ActionLog.Actions.Next(gameAction.Id))
        {
            switch (gameAction)
            {
                case CoinTossAction coinToss:
                    HandleCoinTossAction(coinToss, gamesetDetails);
                    break;
                case LineupAction lineup:
                    HandleLineupAction(lineup, gamesetDetails, sharedActionValue);
                    break;
                case RallyAction rally:
                    HandleRallyAction(rally, gamesetDetails, sharedActionValue);
                    break;
                case SubstitutionAction substitution:
                    HandleSubstitutionAction(substitution, gamesetDetails, sharedActionValue);
                    break;
                case SanctionAction sanction:
                    HandleSanctionAction(sanction, gamesetDetails, sharedActionValue);
                    break;
                case StartGamesetAction startGameset:
                    HandleStartGamesetAction(startGameset, gamesetDetails);
                    break;
                case EndGamesetAction endGameset:
                    HandleEndGamesetAction(endGameset, gamesetDetails);
                    break;
                case TimeoutAction timeout:
                    HandleTimeoutAction(timeout, gamesetDetails);
                    break;
                case EndMatchAction endMatchAction:
                    HandleEndMatchAction(endMatchAction, gamesetDetails);
                    break;
                case MedicalAssistanceAction medicalAssistance:
                    // Only the medical-timeout kind of medical assistance is handled; other kinds
                    // are passed over.
                    switch (medicalAssistance.MedicalAssistanceType)
                    {
                        case MedicalAssistanceType.MedicalTimeout:
                            HandleMedicalTimeoutAction(gameAction as MedicalTimeoutAction, gamesetDetails, sharedActionValue);
                            break;
                    }

                    break;
                case ChallengeAction challengeAction:
                    HandleChallengeAction(challengeAction, gamesetDetails, sharedActionValue);
                    break;
                case CourtSwitchAction courtSwitchAction:
                    HandleCourtSwitch(courtSwitchAction, gamesetDetails);
                    break;
            }
        }

        // Runs after the walk, so scoreboard results win over any winner that an end-set action
        // set.
        SetGamesetScoreAndWinner(gamesetDetails, sharedActionValue, gamesetNumber);
        return gamesetDetails;
    }

    private void SetGamesetScoreAndWinner(GamesetDetails gamesetDetails, ISharedActionValue sharedActionValue, int gamesetNumber)
    {
        // An ended set takes its score and winner from the scoreboard.
        var gamesetResults = sharedActionValue.GameScore.Scoreboard.EndedGamesets.FirstOrDefault(x => x.GamesetNumber == gamesetNumber);

        if (gamesetResults != null)
        {
            gamesetDetails.Score = new Score(gamesetResults.TeamOneScore, gamesetResults.TeamTwoScore);
            gamesetDetails.WinnerTeamId = gamesetResults.WinnerTeamId;
        }
        else
        {
            // For a set that has not ended, the score comes from the last logged action of that
            // set, and the winner is left as the handlers set it.
            var lastActionOfGameset = sharedActionValue.ActionLog.Actions.LastOrDefault(x => x.GamesetNumber == gamesetNumber);

            if (lastActionOfGameset != null)
            {
                gamesetDetails.Score = lastActionOfGameset.Score;
            }
        }
    }

    private void HandleChallengeAction(ChallengeAction action, GamesetDetails details, ISharedActionValue sharedActionValue)
    {
        sharedActionValue.ActionLog.Actions.Previous(action.ChallengedActionId);
    }

    /// <summary>
    /// Covers a set with no logged actions, which is shown only if the scoreboard lists it as
    /// ended. Such a set has a score and winner but no players, timeouts or sanctions.
    /// </summary>
    private static GamesetDetails HandleGamesetWithoutActions(ISharedActionValue sharedActionValue, int gamesetNumber)
    {
        var gamesetResults = sharedActionValue.GameScore.Scoreboard.EndedGamesets.FirstOrDefault(x => x.GamesetNumber == gamesetNumber);
        if (gamesetResults == null)
        {
            return null;
        }

        var gamesetDetails = new GamesetDetails(gamesetNumber);

        gamesetDetails.Score = new Score(gamesetResults.TeamOneScore, gamesetResults.TeamTwoScore);
        gamesetDetails.WinnerTeamId = gamesetResults.WinnerTeamId;

        return gamesetDetails;
    }

    private void HandleTimeoutAction(TimeoutAction action, GamesetDetails details)
    {
        // Timeouts that are still in progress are not shown.
        if (!action.IsWorkflowFinished)
        {
            return;
        }

        var timeout = new Timeout
        {
            Duration = action.Duration ?? 0,
            ScoreAtTimeout = action.Score.Clone()
        };

        // A timeout with no team goes to the set's PeriodicTimeouts list instead of a team's list.
        if (action.TeamId != null)
        {
            details.GetTeamDetails(action.TeamId.Value).Timeouts.Add(timeout);
        }
        else
        {
            details.PeriodicTimeouts.Add(timeout);
        }
    }

    private void HandleEndMatchAction(EndMatchAction action, ScoresheetReport report)
    {
        // The property pattern covers both a null action and an unfinished one.
        if (action is not { IsWorkflowFinished: true })
        {
            return;
        }

        report.MatchEndTime = action.MatchEndTime.ToLocalTime();
        report.WinnerTeamId = action.Winner;
        HandleSignatures(action.Signatures, report.PostMatchSignatures);
    }

    /// <summary>
    /// Inside the set walk, an end-match action sets the current set's end time from the match end
    /// time. Unlike the report overload, it does not check that the workflow is finished.
    /// </summary>
    private void HandleEndMatchAction(EndMatchAction action, GamesetDetails details)
    {
        details.GamesetEndTime = action.MatchEndTime.ToLocalTime();
    }

    private void HandleEndGamesetAction(EndGamesetAction action, GamesetDetails details)
    {
        // End time and winner are taken even from an unfinished end-set action. Only the
        // last-service-round marking waits for the workflow to finish.
        details.GamesetEndTime = action.GamesetEndTime.ToLocalTime();
        details.WinnerTeamId = action.WinnerTeamId;

        if (!action.IsWorkflowFinished)
        {
            return;
        }

        SetLastTeamServiceRound(details.TeamOne, details.WinnerTeamId == TeamId.TeamOne);
        SetLastTeamServiceRound(details.TeamTwo, details.WinnerTeamId == TeamId.TeamTwo);
    }

    private static void SetLastTeamServiceRound(GamesetTeamDetails details, bool isWinningTeam)
    {
        // For every player with at least one scored round, takes that player's last round and
        // sorts these by points, highest first. Under the default comparer a null Points sorts
        // below any number, so it lands last.
        var lastServiceRoundsWithPoints = (from player in details.Players
                where player.ServiceRounds.Any(sr => sr.Points != null)
                let lastRound = player.ServiceRounds.Last()
                orderby lastRound.Points descending
                select lastRound)
            .ToList();

        if (!lastServiceRoundsWithPoints.Any())
        {
            return;
        }

        // The round with the highest points is the team's last service round.
        var round = lastServiceRoundsWithPoints[0];
        round.IsLast = true;
        // The received-point check applies only to the set winner and needs a second round to
        // compare with.
        if (!isWinningTeam || lastServiceRoundsWithPoints.Count < 2)
        {
            return;
        }

        var secondRound = lastServiceRoundsWithPoints[1];

        // A gap of exactly one point counts as won on receive: for example, a top round of 25 and
        // a next round of 24 give true, while 25 and 20 give false. A null on either side makes
        // the difference null, so the result is false.
        round.IsLastAndPointWonByReceiving = round.Points - secondRound.Points == 1;
    }

    private static void HandleStartGamesetAction(StartGamesetAction action, GamesetDetails details)
    {
        details.GamesetStartTime = action.GamesetStartTime.ToLocalTime();
    }

    private void HandleSanctionAction(SanctionAction action, GamesetDetails details, ISharedActionValue sharedActionValue)
    {
        // Unfinished sanctions are neither listed nor scored.
        if (!action.IsWorkflowFinished)
        {
            return;
        }

        // A null outcome is recorded as the enum's default. The uniform number is looked up only
        // when a player was sanctioned. SanctionedAtScore removes the point's ScoreDelta from the
        // score, so it holds the score from before the sanction point.
        details.Sanctions.Add(new Sanction
        {
            Outcome = action.SanctionOutcome ?? default,
            SanctionedPlayerId = action.SanctionedPlayerId,
            SanctionedPlayerUniformNumber = action.SanctionedPlayerId != null ? GetPlayerUniformNumber(sharedActionValue, action.SanctionedPlayerId.Value, action.SanctionedTeamId) : null,
            SanctionedTeamId = action.SanctionedTeamId,
            SanctionedAtScore = action.Point == null ? action.Score : action.Score - action.Point.ScoreDelta,
            GamesetNumber = action.GamesetNumber
        });

        // Each improper-request sanction adds one to the sanctioned team's count, whether or not
        // it carries a point.
        if (action.SanctionType == Domain.Shared.GameActions.Sanction.SanctionType.ImproperRequest)
        {
            details.GetTeamDetails(action.SanctionedTeamId).ImproperRequestCount++;
        }

        if (action.Point != null)
        {
            // A point whose delta adds nothing for either team changes neither service rounds nor
            // PointsBySanctions.
            if (action.Point.ScoreDelta.TeamOneScore > 0 || action.Point.ScoreDelta.TeamTwoScore > 0)
            {
                // The team serving before the sanction is the winner of the previous point of this
                // set, or the first serving team. Only a point to the other team changes the serve.
                var previousPointWinner = sharedActionValue.ActionLog.Actions
                    .TakeWhile(x => x.Id != action.Id)
                    .Where(x => x.GamesetNumber == action.GamesetNumber)
                    .Select(x => x switch
                    {
                        RallyAction { IsWorkflowFinished: true, IsDisabled: false, Point: not null } rally => (TeamId?)rally.Point.AwardedTo,
                        SanctionAction { IsWorkflowFinished: true, Point: not null } sanction
                            when sanction.Point.ScoreDelta.TeamOneScore > 0 || sanction.Point.ScoreDelta.TeamTwoScore > 0 => (TeamId?)sanction.Point.AwardedTo,
                        _ => null
                    })
                    .LastOrDefault(x => x != null);
                var servingTeamBeforeSanction = previousPointWinner ?? details.FirstServingTeam;
                // The team awarded the point serves next, so the serve switches only when that
                // team differs from the team serving before the sanction.
                UpdateServiceRounds(sharedActionValue, details, action.Point.AwardedTo, action.Score, action.Point.AwardedTo != servingTeamBeforeSanction);

                // Records the awarded team's score after the sanction point, e.g. 14 if the
                // sanction took that team from 13 to 14.
                var sanctionPoints = action.Score.GetTeamScore(action.Point.AwardedTo);
                details.GetTeamDetails(action.Point.AwardedTo).PointsBySanctions.Add(sanctionPoints);
            }
        }

        // A sanction that also brings a player in is recorded like a substitution at the score
        // after the sanction.
        if (action.SanctionedPlayerId != null && action.SubstitutedInPlayerId != null)
        {
            AddSubstitutePlayer(details, sharedActionValue, action.SanctionedPlayerId.Value, action.SubstitutedInPlayerId.Value, action.SanctionedTeamId, action.Score);
        }
    }

    private void HandleSubstitutionAction(SubstitutionAction action, GamesetDetails details, ISharedActionValue sharedActionValue)
    {
        // Items with no incoming player are skipped.
        var substitutionItems = action.Substitutions.Where(x => x.PlayerInId != null);

        foreach (var substitutionItem in substitutionItems)
        {
            AddSubstitutePlayer(details, sharedActionValue, substitutionItem.PlayerOutId, substitutionItem.PlayerInId.Value, substitutionItem.TeamId, action.Score);
        }
    }

    private void HandleMedicalTimeoutAction(MedicalTimeoutAction action, GamesetDetails details, ISharedActionValue sharedActionValue)
    {
        // Only injuries with a replacement player are recorded as substitutions.
        foreach (var injury in action.Injuries.Where(x => x.PlayerInId != null))
        {
            AddSubstitutePlayer(details, sharedActionValue, injury.PlayerOutId, injury.PlayerInId.Value, injury.TeamId, action.Score);
        }
    }

    private void AddSubstitutePlayer(GamesetDetails details, ISharedActionValue sharedActionValue, long playerOutId, long playerInId, TeamId teamId, Score currentScore)
    {
        var teamDetails = details.GetTeamDetails(teamId);
        // The outgoing player is matched by each spot's CurrentPlayer id.
        var playerOut = teamDetails.Players.FirstOrDefault(p => p.CurrentPlayer.PlayerId == playerOutId);

        // The team's count goes up even when no spot matches the outgoing player; in that case no
        // substitute is attached anywhere.
        teamDetails.SubstitutionCount++;
        playerOut?.SubstitutePlayers.Add(new SubstitutePlayer(
            playerInId, GetPlayerUniformNumber(sharedActionValue, playerInId, teamId))
        {
            SubstitutedAtScore = currentScore.Clone()
        });
    }

    private void HandleRallyAction(RallyAction action, GamesetDetails details, ISharedActionValue sharedActionValue)
    {
        // Disabled rallies, unfinished rallies and rallies with no point do not change service
        // rounds.
        if (!action.IsWorkflowFinished || action.IsDisabled || action.Point == null)
        {
            return;
        }

        // The serve changes hands only when the point goes to the team that was receiving.
        var servingTeamWillSwitch = !(action.Point.AwardedTo == action.ServingTeam);

        UpdateServiceRounds(sharedActionValue, details, action.Point.AwardedTo, action.Score, servingTeamWillSwitch);
    }

    private static void HandleCourtSwitch(CourtSwitchAction action, GamesetDetails details)
    {
        details.CourtSwitchScores.Add(action.Score.Clone());
    }

    /// <summary>
    /// Expects the team's lineup to have been handled earlier in the set. First throws if no player
    /// spot holds the serving position. For example, if team one serves at 5–3 and team two wins
    /// the rally (5–4), team two may rotate and its server gets a new round of 4. If team one wins
    /// instead (6–3), its server's last round becomes 6.
    /// </summary>
    private void UpdateServiceRounds(ISharedActionValue sharedActionValue, GamesetDetails details, TeamId nextServingTeamId, Score currentScore, bool servingTeamWillSwitch)
    {
        var teamDetails = details.GetTeamDetails(nextServingTeamId);

        if (ShouldIncrementServingPosition(sharedActionValue, servingTeamWillSwitch, teamDetails))
        {
            teamDetails.IncrementServingPosition();
        }

        var servingPlayerSpot = teamDetails.Players.First(x => x.Position == teamDetails.ServingPosition);

        var pointForServingTeam = currentScore.GetTeamScore(nextServingTeamId);
        // A change of serve opens a new round for the new server. Keeping the serve updates the
        // current server's last round, or opens one if the server has none yet.
        if (servingTeamWillSwitch)
        {
            servingPlayerSpot.ServiceRounds.Add(new ServiceRound(pointForServingTeam));
        }
        else
        {
            servingPlayerSpot.ServiceRounds.UpdateLastOrAddIfEmpty(new ServiceRound(pointForServingTeam));
        }
    }

    private void HandleLineupAction(LineupAction action, GamesetDetails details, ISharedActionValue sharedActionValue)
    {
        // Unfinished lineups are ignored, which leaves the team's player spots unset for the set.
        if (!action.IsWorkflowFinished)
        {
            return;
        }

        HandleTeamLineup(details, TeamId.TeamOne, action.TeamOneLineup, sharedActionValue);
        HandleTeamLineup(details, TeamId.TeamTwo, action.TeamTwoLineup, sharedActionValue);
    }

    private void HandleCoinTossAction(CoinTossAction action, GamesetDetails details)
    {
        // Without a finished toss that names a serving team, FirstServingTeam keeps its earlier
        // value, and lineups read that value.
        if (!action.IsWorkflowFinished || !action.ServingTeamId.HasValue)
        {
            return;
        }

        details.FirstServingTeam = action.ServingTeamId.Value;
        details.CoinTossWinner = action.WinnerTeamId;
        // FirstServingTeam must be set before the lineup action is handled, because
        // HandleTeamLineup reads it to decide the starting service rounds.
        details.StartingLeftSideTeamId = action.GetStartingLeftSideTeamId();
    }

    private void HandleSignatures(IEnumerable<SignatureContainer> signatures, Dictionary<SignatureType, string> signedSignatures)
    {
        // A null collection adds nothing.
        if (signatures == null)
        {
            return;
        }

        foreach (var signature in signatures)
        {
            // Ignored signatures and signatures with blank data are skipped. A later signature of
            // the same type replaces an earlier one.
            if (!signature.IsIgnored && !string.IsNullOrWhiteSpace(signature.DataUrl))
            {
                signedSignatures[signature.Type] = signature.DataUrl;
            }
        }
    }

    private void HandleTeamLineup(GamesetDetails details, TeamId teamId, List<PlayerCourtPosition> startingPlayers, ISharedActionValue sharedActionValue)
    {
        var teamDetails = details.GetTeamDetails(teamId);

        // First throws if no starting player is marked as serving.
        teamDetails.ServingPosition = startingPlayers.First(x => x.IsServing).Position;

        // Positions before the server's position are shifted up by the number of players on court,
        // which orders the spots from the server onward. With 6 players and the server at 3, the
        // keys are 3, 4, 5, 6, 7 and 8, giving the order 3, 4, 5, 6, 1, 2.
        var orderedPositions = startingPlayers.OrderBy(x => x.Position >= teamDetails.ServingPosition
            ? x.Position
            : x.Position + sharedActionValue.Setup.Ruleset.Player.PlayersOnCourt);

        teamDetails.Players = orderedPositions.Select(x =>
        {
            var playerSpot = new PlayerSpot(x.PlayerId, GetPlayerUniformNumber(sharedActionValue, x.PlayerId, teamId), x.Position)
            {
                ServiceRounds = new List<ServiceRound>()
            };

            if (x.IsServing)
            {
                // With rotation enabled, each team's starting server gets a round: 0 for the first
                // serving team and null for the other. ShouldIncrementServingPosition does not
                // look at that round in this mode.
                if (sharedActionValue.Setup.Ruleset.IsPlayerRotationEnabled)
                {
                    playerSpot.ServiceRounds.Add(new ServiceRound(details.FirstServingTeam == teamId ? 0 : null));
                }
                else
                {
                    // Without rotation, only the first serving team's server starts with a round
                    // of 0. The other team's server has none, so it keeps its position the first
                    // time its team gains the serve.
                    if (details.FirstServingTeam == teamId)
                    {
                        playerSpot.ServiceRounds.Add(new ServiceRound(0));
                    }
                }
            }

            return playerSpot;
        }).ToList();
    }

    private int GetPlayerUniformNumber(ISharedActionValue sharedActionValue, long playerId, TeamId teamId)
    {
        // Looks only in the given team's setup roster. First throws if the id is not on that
        // roster.
        var players = teamId == TeamId.TeamOne ? sharedActionValue.Setup.TeamOnePlayers : sharedActionValue.Setup.TeamTwoPlayers;

        return players.First(z => z.Id == playerId).UniformNumber;
    }

    private bool ShouldIncrementServingPosition(ISharedActionValue sharedActionValue, bool servingTeamWillSwitch, GamesetTeamDetails details)
    {
        // Only a change of serve can advance the position. Without rotation, the position also
        // stays put while the current server has no rounds yet.
        return servingTeamWillSwitch && (
            sharedActionValue.Setup.Ruleset.IsPlayerRotationEnabled
            || details.Players.First(x => x.Position == details.ServingPosition).ServiceRounds.Any());
    }
}
