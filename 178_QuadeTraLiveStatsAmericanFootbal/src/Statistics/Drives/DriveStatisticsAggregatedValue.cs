/*
 * Keeps play statistics grouped by drive for one fixture and rebuilds each drive's derived
 * statistics whenever its plays change. These cover play count, yards, third and fourth down
 * conversions, turnover and scoring flags, time of possession, start, end, drive time, red zone
 * and points off turnover. AddAndUpdateStatistics, RemoveAndUpdateStatistics and
 * UpdateDriveStatistics all funnel into RecalculateDriveStatistics, which rebuilds one drive from
 * scratch. It then refreshes the next drive's time of possession and the start of the next two
 * drives, because those values depend on how this drive ended. Neighbouring drives come from
 * IDriveService, and shootout and field rules come from ILeagueRulesetService.
 * GetTotalTeamDriveStatistics sums the stored per-drive values for one team under a period filter.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models.TotalStatistics;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives
{
    public class DriveStatisticsAggregatedValue : AggregatedValueBase
    {
        private readonly IDriveService _driveService;
        private readonly ILeagueRulesetService _leagueRulesetService;
        /// <summary>
        /// Length of a period in minutes: used through TimeSpan.FromMinutes as the clock value when
        /// a drive start or end time is unknown. StartRebootstrapping resets it to 0, so it needs
        /// setting again after a rebootstrap.
        /// </summary>
        public int PeriodLength { get; set; }
        /// <summary>
        /// Only passed on to the red zone handler during recalculation; StartRebootstrapping does
        /// not reset it.
        /// </summary>
        public bool GameFinished { get; set; }

        public DriveStatisticsAggregatedValue(string fixtureId, IDriveService driveService, ILeagueRulesetService leagueRulesetService)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(fixtureId, nameof(fixtureId));
            Guard.ArgumentNotNull(driveService, nameof(driveService));
            _driveService = driveService;
            _leagueRulesetService = leagueRulesetService;
            FixtureId = fixtureId;
        }

        /// <summary>
        /// Raw play statistics keyed by drive id, then by play id. A drive key is created together
        /// with its first play and is dropped when its last play is removed, so an inner dictionary
        /// is normally non-empty.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, PlayStatistics>> playStatisticsInDrives = new Dictionary<Guid, Dictionary<Guid, PlayStatistics>>();
        /// <summary>
        /// Derived statistics per drive id. They exist only for drives that
        /// RecalculateDriveStatistics has run on, and are replaced wholesale on each recalculation.
        /// </summary>
        private readonly Dictionary<Guid, DriveStatistics> driveStatistics = new Dictionary<Guid, DriveStatistics>();

        /// <summary>
        /// Clears both the raw and the derived state before the base class restarts, so a
        /// rebootstrap rebuilds every drive from replayed plays.
        /// </summary>
        public override void StartRebootstrapping()
        {
            playStatisticsInDrives.Clear();
            driveStatistics.Clear();
            PeriodLength = 0;
            base.StartRebootstrapping();
        }

        /// <summary>
        /// Ignores null drives and drives without derived statistics, so this only refreshes drives
        /// already built from plays.
        /// </summary>
        public void UpdateDriveStatistics(Drive drive)
        {
            if (drive == null || !driveStatistics.ContainsKey(drive.Id))
            {
                return;
            }

            RecalculateDriveStatistics(drive);
        }

        public void AddAndUpdateStatistics(Drive drive, PlayStatistics playStatistics)
        {
            if (!playStatisticsInDrives.TryGetValue(drive.Id, out var playStats))
            {
                playStatisticsInDrives[drive.Id] = playStats = new Dictionary<Guid, PlayStatistics>();
            }

            // Indexing by play id means that re-sending a play with the same id replaces the
            // earlier version instead of adding a duplicate.
            playStats[playStatistics.PlayId] = playStatistics;

            RecalculateDriveStatistics(drive);
        }

        public void RemoveAndUpdateStatistics(Drive currentDrive, Drive subsequentDrive, Guid playId)
        {
            if (!playStatisticsInDrives.TryGetValue(currentDrive.Id, out var playStats))
            {
                return;
            }

            // If the removed play was the drive's last one, both the raw and the derived entries
            // go, and the subsequent drive is rebuilt instead, since its previous-drive context
            // has changed. If the play id is not found, Remove returns false and the current drive
            // is still recalculated.
            if (playStats.Remove(playId) && !playStats.Any())
            {
                playStatisticsInDrives.Remove(currentDrive.Id);
                driveStatistics.Remove(currentDrive.Id);

                if (subsequentDrive == null)
                {
                    return;
                }

                RecalculateDriveStatistics(subsequentDrive);
            }
            else
            {
                RecalculateDriveStatistics(currentDrive);
            }
        }

        public TotalDriveStatistics GetTotalTeamDriveStatistics(TeamId teamId, PeriodFilter periodFilter)
        {
            // Snapshots the values into an array before aggregating over them.
            var driveStats = driveStatistics.Values.ToArray();
            return AggregateTeamTotals(driveStats, teamId, periodFilter);
        }
        private static TotalDriveStatistics AggregateTeamTotals(DriveStatistics[] driveStats, TeamId teamId, PeriodFilter periodFilter)
        {
            var result = new TotalDriveStatistics(teamId);

            foreach (var stats in driveStats)
            {
                AddRedZoneStatistics(teamId, result.RedZoneStatistics, stats.RedZone, periodFilter);

                AddTimeOfPossessionStatistics(teamId, result.TimeOfPossession, stats.TimeOfPossessionPerPlay.Values, periodFilter);

                // Only entries matching the team and the period filter are summed; for example,
                // matching entries of 7 and 3 add 10 to the total.
                result.PointsOffTurnover += GetPointsOffTurnoverInPeriod(teamId, stats.PointsOffTurnover, periodFilter)
                    .Sum(x => x.ScoreDelta);
            }

            return result;
        }
        private static void AddTimeOfPossessionStatistics(TeamId teamId, TotalTimeOfPossessionStatistics totalTimeOfPossession, IEnumerable<TimeOfPossession> timeOfPossessions, PeriodFilter periodFilter)
        {
            foreach (var timeOfPossession in timeOfPossessions.Where(x => periodFilter.Match(x.Period) && x.TeamId == teamId))
            {
                totalTimeOfPossession.AppendStatistics(timeOfPossession);
            }
        }
        private static IEnumerable<ScoreWithPeriod> GetPointsOffTurnoverInPeriod(TeamId teamId, List<ScoreWithPeriod> drivePointsOffTurnover, PeriodFilter periodFilter)
        {
            return drivePointsOffTurnover.Where(x => periodFilter.Match(x.Period) && x.TeamId == teamId);
        }
        private static void AddRedZoneStatistics(TeamId teamId, TotalRedZoneStatistics totalRedZone, RedZoneStatistics redZoneStats, PeriodFilter periodFilter)
        {
            Guard.ArgumentNotNull(totalRedZone, nameof(totalRedZone));

            // Drives without red zone statistics contribute nothing. Kickoff drives never get
            // them, because recalculation skips that step for them.
            if (redZoneStats == null || teamId != redZoneStats.TeamId || !periodFilter.Match(redZoneStats.Period))
            {
                return;
            }

            totalRedZone.AppendStatistics(redZoneStats);
        }
        /// <summary>
        /// Returns null for drives that were never recalculated or whose last play was removed.
        /// </summary>
        public DriveStatistics GetDriveStatisticsOrDefault(Guid driveId)
        {
            if (!driveStatistics.TryGetValue(driveId, out var driveStats))
            {
                return null;
            }

            return driveStats;
        }
        private void RecalculateDriveStatistics(Drive drive)
        {
            if (!playStatisticsInDrives.TryGetValue(drive.Id, out var playStats))
            {
                return;
            }

            // A fresh object is stored before it is filled, so every earlier value is discarded.
            // Even the early return below leaves an empty statistics object for the drive.
            var driveStatistics = new DriveStatistics(drive.Id, drive.TeamId);
            this.driveStatistics[drive.Id] = driveStatistics;
            // The boolean result is ignored; previousDrive stays null when there is no earlier
            // drive, and the later steps accept that null.
            _driveService.TryGetPreviousDrive(FixtureId, drive.Id, out var previousDrive);
            var drivePlayStats = playStats.Values.ToArray();
            var drivePlayStatsFirst = drivePlayStats.FirstOrDefault();
            if (drivePlayStatsFirst == null)
            {
                return;
            }

            // Only snap plays feed the play count, the yards and the down conversions; kickoffs
            // and other play types are left out.
            foreach (var currentPlay in drivePlayStats.Where(x => x.PlayType == PlayType.Snap))
            {
                if (StatisticsHelper.DoesPlayCount(currentPlay))
                {
                    driveStatistics.PlayCount++;
                }

                driveStatistics.YardsAdvanced += StatisticsHelper.GetYardsAdvancedPerPlay(currentPlay);

                if (currentPlay.Down != null)
                {
                    switch (currentPlay.Down.DownAttempt)
                    {
                        case DownNumber.Third:
                            driveStatistics.ThirdDowns++;

                            if (currentPlay.Down.ConversionMade)
                            {
                                driveStatistics.ThirdDownConversions++;
                            }

                            break;
                        case DownNumber.Fourth:
                            driveStatistics.FourthDowns++;

                            if (currentPlay.Down.ConversionMade)
                            {
                                driveStatistics.FourthDownConversions++;
                            }

                            break;
                    }
                }
            }

            driveStatistics.CommittedTurnover = drivePlayStats.Any(x => x.CommittedTurnover);
            // A play with no score yields a null comparison, which counts as false, so only
            // positive score deltas mark a scoring drive.
            driveStatistics.ScoringDrive = drivePlayStats.Any(x => x.Score?.ScoreDelta > 0);
            driveStatistics.IsKickoffDrive = drivePlayStats.Any(x => x.PlayType == PlayType.Kickoff);

            var shootoutPeriod = _leagueRulesetService.GetLeagueRuleset(FixtureId).Overtime.ShootoutPeriod;
            // Shootout overtime periods skip time of possession entirely, so those drives record
            // none.
            if (!drivePlayStatsFirst.Period.IsShootoutOvertime(shootoutPeriod))
            {
                driveStatistics.TimeOfPossessionPerPlay = GetTimeOfPossessionPerPlay(drivePlayStats, driveStatistics.IsKickoffDrive, driveStatistics.Start, previousDrive?.Id);
            }

            // Kickoff drives get no start, end, drive time, red zone or points off turnover; only
            // the counts, flags and time of possession above.
            if (!driveStatistics.IsKickoffDrive)
            {
                FieldRules fieldRules = _leagueRulesetService.GetLeagueRuleset(FixtureId).Field;
                driveStatistics.Start = GetDriveStartOrDefault(drive.Id, drive.StartYardLine, previousDrive?.Id);
                // The end comes from the last play flagged LastInDrive; when none is flagged yet,
                // the handler receives null.
                driveStatistics.End = DriveEndHandler.GetDriveEndOrDefault(playStats.Values.LastOrDefault(x => x.LastInDrive));
                driveStatistics.DriveTime = DriveTimeHandler.GetDriveTime(driveStatistics.Start, driveStatistics.End, PeriodLength);
                driveStatistics.RedZone = RedZoneStatisticsHandler.GetRedZoneStatistics(driveStatistics, drivePlayStats, GameFinished, fieldRules);

                // Reads the previous drive's stored statistics, so its result depends on that
                // drive having been recalculated already.
                TryUpdatePointsOffTurnover(previousDrive, driveStatistics, drivePlayStats);
            }

            // Runs for kickoff drives as well, because the following drives' time of possession
            // and start depend on where this drive ended.
            TryUpdateNextDrives(drive.Id);
        }
        private void TryUpdatePointsOffTurnover(Drive previousDrive, DriveStatistics currentDriveStats, PlayStatistics[] currentPlayStats)
        {
            // A turnover in this drive credits the opposing team with any points scored within
            // this drive's own plays.
            if (currentDriveStats.CommittedTurnover)
            {
                currentDriveStats.PointsOffTurnover = PointsOffTurnoverHandler.GetPointsOffTurnover(currentDriveStats.TeamId.GetOppositeTeam(), currentPlayStats);
            }
            else
            {
                // Otherwise this drive's team is credited only when the previous drive turned the
                // ball over and recorded no points off turnover itself. For example, drive A
                // fumbles with no return score and drive B then scores 7, so B records those 7 for
                // its own team.
                if (previousDrive != null
                    && driveStatistics.TryGetValue(previousDrive.Id, out var previousDriveStats)
                    && previousDriveStats.CommittedTurnover
                    && !previousDriveStats.PointsOffTurnover.Any())
                {
                    currentDriveStats.PointsOffTurnover = PointsOffTurnoverHandler.GetPointsOffTurnover(currentDriveStats.TeamId, currentPlayStats);
                }
            }
        }
        private void TryUpdateNextDrives(Guid updatedDriveId)
        {
            // The boolean result is ignored; the null check below covers the case of no next
            // drive.
            _driveService.TryGetNextDrive(FixtureId, updatedDriveId, out var nextUpDrive);

            if (nextUpDrive == null)
            {
                return;
            }

            // The next drive's time of possession is recomputed only when it already has
            // statistics and plays, using this drive as its previous drive, because this drive's
            // end time may have moved.
            if (driveStatistics.TryGetValue(nextUpDrive.Id, out var nextUpDriveStats))
            {
                if (playStatisticsInDrives.TryGetValue(nextUpDrive.Id, out var nextUpPlayStats))
                {
                    nextUpDriveStats.TimeOfPossessionPerPlay = GetTimeOfPossessionPerPlay
                    (
                        nextUpPlayStats.Values.ToArray(), nextUpDriveStats.IsKickoffDrive, nextUpDriveStats.Start, updatedDriveId
                    );
                }
            }

            UpdateFollowingDriveStart(updatedDriveId);
        }
        private Dictionary<Guid, TimeOfPossession> GetTimeOfPossessionPerPlay(PlayStatistics[] drivePlayStats, bool isKickoffDrive, DriveStart driveStart, Guid? previousDriveId)
        {
            // Stays null when there is no previous drive or it has no stored plays, and the
            // handlers then get no previous end time.
            EndTime endTimeOfLastPlayInPreviousDrive = null;

            if (previousDriveId.HasValue
                && playStatisticsInDrives.TryGetValue(previousDriveId.Value, out var previousDrivePlayStats))
            {
                var previousDriveLastPlayStats =
                    previousDrivePlayStats.Values.LastOrDefault(y => y.LastInDrive);

                // The drive start's period and time serve as a fallback end time; when the
                // previous drive has a play flagged LastInDrive, that play's end time takes
                // precedence.
                if (driveStart != null)
                {
                    endTimeOfLastPlayInPreviousDrive = new EndTime(driveStart.Period, driveStart.Time);
                }
                if (previousDriveLastPlayStats != null)
                {
                    endTimeOfLastPlayInPreviousDrive = previousDriveLastPlayStats.GetPlayEndTimeOrDefault();
                }
            }

            if (!isKickoffDrive)
            {
                return TimeOfPossessionHandler.GetDriveTimeOfPossessionPerPlay(drivePlayStats, endTimeOfLastPlayInPreviousDrive, PeriodLength);
            }
            else
            {
                // A kickoff drive's possession time is attributed to a single play, the first one
                // flagged LastInDrive, so the result has at most one entry.
                var kickoff = drivePlayStats.FirstOrDefault(x => x.LastInDrive);
                if (kickoff == null)
                {
                    return new Dictionary<Guid, TimeOfPossession>();
                }

                var timeOfPossessionPerPlay = TimeOfPossessionHandler.GetKickoffDriveTimeOfPossessionPerPlayOrDefault(kickoff, previousDriveId, endTimeOfLastPlayInPreviousDrive, PeriodLength);
                if (timeOfPossessionPerPlay == null)
                {
                    return new Dictionary<Guid, TimeOfPossession>();
                }

                return new Dictionary<Guid, TimeOfPossession>()
                {
                    { kickoff.PlayId, timeOfPossessionPerPlay }
                };
            }
        }
        /// <summary>
        /// Refreshes the start of the next drive and then the drive after it, each measured against
        /// the drive just before it.
        /// </summary>
        private void UpdateFollowingDriveStart(Guid currentDriveId)
        {
            if (!_driveService.TryGetNextDrive(FixtureId, currentDriveId, out var followingDrive))
            {
                return;
            }

            UpdateDriveStart(followingDrive.Id, followingDrive.StartYardLine, currentDriveId, out var shouldUpdateNextDrive);
            if (!shouldUpdateNextDrive)
            {
                return;
            }

            if (_driveService.TryGetNextDrive(FixtureId, followingDrive.Id, out var followingDrive2))
            {
                UpdateDriveStart(followingDrive2.Id, followingDrive2.StartYardLine, followingDrive.Id, out var _);
            }
        }
        /// <summary>
        /// A new start is computed only when the drive has plays and its first play is a snap;
        /// kickoff-led drives keep their existing start.
        /// </summary>
        private void UpdateDriveStart(Guid driveId, YardLine startYardLine, Guid? previousDriveId, out bool shouldUpdateNextDrive)
        {
            shouldUpdateNextDrive = false;

            if (playStatisticsInDrives.TryGetValue(driveId, out var playStats))
            {
                var currentPlayStats = playStats.Select(x => x.Value).FirstOrDefault(x => x.FirstInDrive);
                if (currentPlayStats?.PlayType == PlayType.Snap)
                {
                    driveStatistics[driveId].Start = GetDriveStartOrDefault(driveId, startYardLine, previousDriveId);
                }
            }

            shouldUpdateNextDrive = true;
        }
        /// <summary>
        /// Returns null when the drive has no plays or no FirstInDrive play, or when a previous
        /// drive is given but has no stored plays or no LastInDrive play. With no previous drive,
        /// only Period and Spot are set.
        /// </summary>
        private DriveStart GetDriveStartOrDefault(Guid driveId, YardLine startYardLine, Guid? previousDriveId)
        {
            if (!playStatisticsInDrives.TryGetValue(driveId, out var playStats))
            {
                return null;
            }

            var firstInDrive = playStats.Values.FirstOrDefault(x => x.FirstInDrive);
            if (firstInDrive == null)
            {
                return null;
            }

            var driveStart = new DriveStart
            {
                Period = firstInDrive.Period,
                Spot = startYardLine
            };

            if (!previousDriveId.HasValue)
            {
                return driveStart;
            }

            if (!playStatisticsInDrives.TryGetValue(previousDriveId.Value, out var previousDrivePlayStats))
            {
                return null;
            }

            var previousDriveLastPlayStats =
                previousDrivePlayStats.Values.LastOrDefault(y => y.LastInDrive);
            if (previousDriveLastPlayStats == null)
            {
                return null;
            }

            // When the previous drive's end time is unknown, the full period is assumed; with
            // PeriodLength 15 that is 15:00.
            var lastKnownDriveEnd = previousDriveLastPlayStats.GetPlayEndTimeOrDefault()?.Time ?? TimeSpan.FromMinutes(PeriodLength);
            driveStart.Time = GetDriveStartTime(previousDriveLastPlayStats, driveStart.Period, lastKnownDriveEnd);
            driveStart.HowObtained = GetDriveObtainedReason(previousDrivePlayStats);
            return driveStart;
        }
        /// <summary>
        /// A kickoff anywhere in the previous drive takes priority over the reason derived from
        /// that drive's last play.
        /// </summary>
        private DriveObtained GetDriveObtainedReason(Dictionary<Guid, PlayStatistics> previousDrivePlayStats)
        {
            if (previousDrivePlayStats.Any(x => x.Value.PlayType == PlayType.Kickoff))
            {
                return DriveObtained.Kickoff;
            }

            var lastPlayStats =
                previousDrivePlayStats.Values.FirstOrDefault(y => y.LastInDrive);

            if (lastPlayStats != null)
            {
                return DriveObtainedReasonHandler.GetDriveObtainedReason(lastPlayStats);
            }

            return DriveObtained.Unknown;
        }
        /// <summary>
        /// Checked in order: a shootout period gives zero, a start that IsFirstDriveInPeriod marks
        /// as new gives the full period, and anything else continues from the previous drive's end.
        /// For example, with PeriodLength 12 the start of a new period is 12:00.
        /// </summary>
        private TimeSpan GetDriveStartTime(PlayStatistics previousDriveLastPlay, Period driveStartPeriod, TimeSpan lastKnownDriveEnd)
        {
            if (driveStartPeriod.IsShootoutOvertime(_leagueRulesetService.GetLeagueRuleset(FixtureId).Overtime.ShootoutPeriod))
                return TimeSpan.Zero;

            if (previousDriveLastPlay == null)
                return TimeSpan.Zero;

            if (!previousDriveLastPlay.Period.IsFirstDriveInPeriod(driveStartPeriod))
            {
                return lastKnownDriveEnd;
            }

            return TimeSpan.FromMinutes(PeriodLength);
        }
    }
}
