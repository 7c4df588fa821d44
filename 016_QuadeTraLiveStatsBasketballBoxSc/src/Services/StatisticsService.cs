/*
 * Turns a fixture's aggregated action log into a flat list of box-score statistics, one per action
 * of each supported kind. Both GetStatistics overloads fetch the aggregated game and narrow its
 * action log, either by action id range or by period time range. They then rebuild the shared
 * _statistics list through AddStatistics. That list is a single field reused across calls: each
 * call clears and refills it and returns the same instance. Each Add method reads one action model
 * type from the log and maps its fields, with the game rules, into the matching statistic.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Substitution;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Services;

public sealed class StatisticsService : IStatisticsService
{
    private readonly IGameAggregator _gameAggregator;

    /// <summary>
    /// Acts as a shared output buffer: it is cleared at the start of every AddStatistics and
    /// returned by reference. A list handed out earlier is therefore emptied and refilled by the
    /// next GetStatistics call on this instance.
    /// </summary>
    private readonly List<BoxScoreStatistic> _statistics = new();

    public StatisticsService(IGameAggregator gameAggregator)
    {
        _gameAggregator = gameAggregator;
    }

    /// <summary>
    /// Keeps only the actions within the given id bounds, as ActionLogValue.Filter interprets them.
    /// The game rules still come from the game setup, which the filter does not touch.
    /// </summary>
    public List<BoxScoreStatistic> GetStatistics(string fixtureId, int? actionIdFrom, int? actionIdTo)
    {
        GameValue aggregatedValue = _gameAggregator.GetAggregatedValue(fixtureId);
        ActionLogValue actionLog = aggregatedValue.ActionLog.Filter(actionIdFrom, actionIdTo);
        AddStatistics(actionLog, aggregatedValue.GameSetup.GameRules);
        return _statistics;
    }

    /// <summary>
    /// Same flow as the id overload, except that the action log is narrowed by period time.
    /// </summary>
    public List<BoxScoreStatistic> GetStatistics(string fixtureId, PeriodTime timeFrom, PeriodTime timeTo)
    {
        GameValue aggregatedValue = _gameAggregator.GetAggregatedValue(fixtureId);
        ActionLogValue actionLog = aggregatedValue.ActionLog.Filter(timeFrom, timeTo);
        AddStatistics(actionLog, aggregatedValue.GameSetup.GameRules);
        return _statistics;
    }

    /// <summary>
    /// Order matters: field goals must be added before blocks, because AddBlockStatistics finds
    /// each block's shot by searching _statistics. Moving blocks earlier would leave every block
    /// without its field goal. The other steps read only the action log.
    /// </summary>
    private void AddStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        _statistics.Clear();
        AddFieldGoalStatistics(actionLog, gameRules);
        AddAssistStatistics(actionLog, gameRules);
        AddBlockStatistics(actionLog);
        AddReboundStatistics(actionLog, gameRules);
        AddFreeThrowStatistics(actionLog, gameRules);
        AddFoulStatistics(actionLog, gameRules);
        AddFoulOnStatistics(actionLog, gameRules);
        AddTurnoverStatistics(actionLog, gameRules);
        AddStealStatistics(actionLog, gameRules);
        AddSubstitutionStatistics(actionLog, gameRules);
    }

    private void AddFieldGoalStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (FieldGoalModel item in actionLog.GetGameActions<FieldGoalModel>())
        {
            // The three-point flag is set when ScoringPoints is Three, and the paint flag when
            // Area is InThePaint or UnderBasket. The dunk and own-basket flags come from the
            // subtype. Player may be null, which gives a shot with no player id.
            FieldGoalStatistic fieldGoalStatistic = new FieldGoalStatistic(item.Id, item.TeamId,
                new GameTime(item.InGameTime.PeriodTime, gameRules), item.FieldLocation.ScoringPoints == ScoringPointsDto.Three,
                item.Succeeded, item.FieldLocation.Area.In(CourtAreaDto.InThePaint, CourtAreaDto.UnderBasket),
                item.SecondChancePoints, item.PointsFromTurnover, item.Player?.Id.LiveStatsId, item.Subtype == FieldGoalSubtype.Dunk)
            {
                IsOwnBasket = item.Subtype == FieldGoalSubtype.WrongBasket,
                IsFastBreak = item.IsFastBreak
            };
            _statistics.Add(fieldGoalStatistic);
        }
    }

    private void AddAssistStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (AssistModel item in actionLog.GetGameActions<AssistModel>())
        {
            // Player is read without a null check, so each assist must carry a player or this
            // throws NullReferenceException. The same precondition holds for blocks, free throws,
            // foul-ons, steals and substitutions.
            AssistStatistic assistStatistic = new AssistStatistic(item.Id, item.TeamId, item.Player.Id.LiveStatsId,
                new GameTime(item.InGameTime.PeriodTime, gameRules));
            _statistics.Add(assistStatistic);
        }
    }

    private void AddBlockStatistics(ActionLogValue actionLog)
    {
        foreach (BlockModel item in actionLog.GetGameActions<BlockModel>())
        {
            // Links the block to the field-goal statistic whose id equals the block's ParentId.
            // SingleOrDefault gives null when no such statistic was added, and throws
            // InvalidOperationException if two share that id.
            FieldGoalStatistic statistic = GetStatistic<FieldGoalStatistic>(item.ParentId);
            BlockStatistic blockStatistic = new BlockStatistic(item.Id, item.TeamId, item.Player.Id.LiveStatsId, statistic);
            _statistics.Add(blockStatistic);
        }
    }

    private void AddReboundStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (ReboundModel item in actionLog.GetGameActions<ReboundModel>())
        {
            // The offensive flag is the inverse of IsDefensive. Player may be null here.
            ReboundStatistic reboundStatistic = new ReboundStatistic(item.Id, item.TeamId, item.Player?.Id.LiveStatsId,
                new GameTime(item.InGameTime.PeriodTime, gameRules), !item.IsDefensive, item.IsDeadBall);
            _statistics.Add(reboundStatistic);
        }
    }

    private void AddFreeThrowStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (FreeThrowModel item in actionLog.GetGameActions<FreeThrowModel>())
        {
            // Stays null when the free throw names no causing foul, so both the foul subtype and
            // the offensive flag reach the statistic as null.
            FoulModel causedByFoul = null;
            if (item.CausedByFoulId.HasValue)
            {
                // Looks the foul up in the filtered action log, not in _statistics, so this step
                // does not depend on foul statistics having been added first.
                causedByFoul = actionLog.GetGameAction<FoulModel>(item.CausedByFoulId.Value);
            }
            FreeThrowStatistic freeThrowStatistic = new FreeThrowStatistic(item.Id, item.TeamId, item.Player.Id.LiveStatsId,
                new GameTime(item.InGameTime.PeriodTime, gameRules), item.Succeeded, item.SecondChancePoints, item.PointsFromTurnover,
                item.IsFastBreak, causedByFoul?.Subtype, causedByFoul?.Offensive);
            _statistics.Add(freeThrowStatistic);
        }
    }

    private void AddFoulStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (FoulModel item in actionLog.GetGameActions<FoulModel>())
        {
            FoulStatistic foulStatistic = new FoulStatistic(item.Id, item.TeamId, new GameTime(item.InGameTime.PeriodTime, gameRules))
            {
                PlayerId = item.Player?.Id.LiveStatsId
            };
            // The foul type is set after construction from the model's subtype. The player id set
            // above may be null.
            foulStatistic.SetFoulType(item.Subtype);
            _statistics.Add(foulStatistic);
        }
    }

    private void AddFoulOnStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (FoulOnModel item in actionLog.GetGameActions<FoulOnModel>())
        {
            FoulOnStatistic foulOnStatistic = new FoulOnStatistic(item.Id, item.TeamId, item.Player.Id.LiveStatsId, new GameTime(item.InGameTime.PeriodTime, gameRules));
            _statistics.Add(foulOnStatistic);
        }
    }
    
    private void AddTurnoverStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach(TurnoverModel item in actionLog.GetGameActions<TurnoverModel>())
        {
            TurnoverStatistic turnoverStatistic = new TurnoverStatistic(item.Id, item.TeamId, new GameTime(item.InGameTime.PeriodTime, gameRules))
            {
                PlayerId = item.Player?.Id.LiveStatsId
            };
            _statistics.Add(turnoverStatistic);
        }

        // Offensive-foul turnovers become ordinary turnover statistics that also carry the model's
        // ParentId, so both kinds land in one TurnoverStatistic stream.
        foreach (OffensiveFoulTurnoverModel item in actionLog.GetGameActions<OffensiveFoulTurnoverModel>())
        {
            TurnoverStatistic turnoverStatistic = new TurnoverStatistic(item.Id, item.TeamId, new GameTime(item.InGameTime.PeriodTime, gameRules), item.ParentId)
            {
                PlayerId = item.Player?.Id.LiveStatsId
            };
            _statistics.Add(turnoverStatistic);
        }
    }

    private void AddStealStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (StealModel item in actionLog.GetGameActions<StealModel>())
        {
            BoxScoreStatistic stealStatistic = new StealStatistic(item.Id, item.TeamId, item.Player.Id.LiveStatsId, new GameTime(item.InGameTime.PeriodTime, gameRules));
            _statistics.Add(stealStatistic);
        }
    }

    private void AddSubstitutionStatistics(ActionLogValue actionLog, GameRulesInfoDto gameRules)
    {
        foreach (SubstitutionModel item in actionLog.GetGameActions<SubstitutionModel>())
        {
            // The substitution's id, type and player are wrapped into a PlayerSubstitutionDto
            // rather than passed as separate arguments.
            SubstitutionStatistic substitutionStatistic = new SubstitutionStatistic(new PlayerSubstitutionDto(item.Id, item.SubstitutionType, item.Player.Id.LiveStatsId),
                item.TeamId, new GameTime(item.InGameTime.PeriodTime, gameRules));
            _statistics.Add(substitutionStatistic);
        }
    }

    /// <summary>
    /// Scans every statistic added so far, filtered to type T, for the one with the given id. This
    /// is a linear search over the whole list, so each block costs one full scan.
    /// </summary>
    private T GetStatistic<T>(int id) where T : BoxScoreStatistic
    {
        return _statistics.OfType<T>().SingleOrDefault(x => x.Id == id);
    }
}
