/*
 * Builds one team's running totals for a fixture from per-play statistics. A public entry point
 * asks the injected play statistics service for the fixture's plays, optionally narrowed by a
 * period filter. It then walks those plays and hands each statistics category to a matching
 * helper. Each helper keeps only the entries whose TeamId equals the requested team and appends
 * them to the corresponding bucket of a fresh TeamTotalStatistics. The only state kept between
 * calls is the injected service, because every call builds and returns a new totals object.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Play;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    /// <summary>
    /// Stateless apart from its dependency, so one instance can serve many fixtures and teams; each
    /// request's totals live only in the object built by AggregateTeamTotals.
    /// </summary>
    public class TotalStatisticsService : ITotalStatisticsService
    {
        /// <summary>
        /// Source of the per-play records for a fixture and period filter; every total produced
        /// here is derived from what this service returns.
        /// </summary>
        private readonly IPlayStatisticsService playStatisticsService;

        public TotalStatisticsService(IPlayStatisticsService playStatisticsService)
        {
            // The dependency is checked once here, so the aggregation methods below read the field
            // without testing it again.
            Guard.ArgumentNotNull(playStatisticsService, nameof(playStatisticsService));

            this.playStatisticsService = playStatisticsService;
        }

        /// <summary>
        /// Convenience overload that totals the whole fixture by passing PeriodFilter.Any() to the
        /// filtered overload.
        /// </summary>
        public TeamTotalStatistics GetTeamTotalStatistics(string fixtureId, TeamId teamId)
        {
            return GetTeamTotalStatistics(fixtureId, teamId, PeriodFilter.Any());
        }

        /// <summary>
        /// Fetches the plays first and then aggregates them, so the period filter applies before
        /// team filtering; only plays the service returns for that filter can contribute.
        /// </summary>
        public TeamTotalStatistics GetTeamTotalStatistics(string fixtureId, TeamId teamId, PeriodFilter periodFilter)
        {
            var playStatistics = playStatisticsService.GetPlayStatistics(fixtureId, periodFilter);
            return AggregateTeamTotals(playStatistics, teamId);
        }

        /// <summary>
        /// Team filtering happens per category, not per play. One play can therefore add some
        /// entries for this team, such as a tackle, while other entries in the same play, such as
        /// the opposing rush, are skipped.
        /// </summary>
        private TeamTotalStatistics AggregateTeamTotals(PlayStatistics[] playStatistics, TeamId teamId)
        {
            // A new totals object is created on each call, so repeated calls never accumulate into
            // earlier results.
            var teamTotalStatistics = new TeamTotalStatistics(teamId);
            // Plays are appended in the order the service returned them, and each category is
            // appended before moving to the next play.
            foreach (var play in playStatistics)
            {
                // Kickoff is a single record per play rather than an array, and its helper feeds
                // the bucket through AddPlayerStatistics instead of AppendStatistics.
                AddKickoffStatistics(teamId, teamTotalStatistics.KickoffStatistics, play.Kickoff);
                // Kickoff returns and punt returns share the same helper and element type but
                // target separate buckets, so the two kinds never mix in the totals.
                AddKickReturnStatistics(teamId, teamTotalStatistics.KickoffReturnStatistics, play.KickoffReturns);
                AddKickReturnStatistics(teamId, teamTotalStatistics.PuntReturnStatistics, play.PuntReturns);
                AddRushStatistics(teamId, teamTotalStatistics.RushStatistics, play.Rushes);
                // Pass, pass break-up, field goal, down and score are single per-play records;
                // their helpers add at most one entry per play.
                AddPassStatistics(teamId, teamTotalStatistics.PassStatistics, play.Pass);
                AddPassBreakUpStatistics(teamId, teamTotalStatistics.PassBreakUpStatistics, play.PassBreakUp);
                AddPassQbHurryStatistics(teamId, teamTotalStatistics.PassQbHurryStatistics, play.PassQbHurries);
                AddReceivingStatistics(teamId, teamTotalStatistics.ReceivingStatistics, play.Receives);
                AddInterceptionStatistics(teamId, teamTotalStatistics.InterceptionStatistics, play.Interceptions);
                AddFumbleStatistics(teamId, teamTotalStatistics.FumbleStatistics, play.Fumbles);
                AddForcedFumbleStatistics(teamId, teamTotalStatistics.ForcedFumbleStatistics, play.ForcedFumbles);
                AddFumbleReturnStatistics(teamId, teamTotalStatistics.FumbleReturnStatistics, play.FumbleReturns);
                AddFieldGoalStatistics(teamId, teamTotalStatistics.FieldGoalStatistics, play.FieldGoal);
                AddTackleStatistics(teamId, teamTotalStatistics.TackleStatistics, play.Tackles);
                AddMiscellaneousStatistics(teamId, teamTotalStatistics.MiscellaneousStatistics, play.Miscellaneous);
                AddPenaltyStatistics(teamId, teamTotalStatistics.PenaltyStatistics, play.Penalties);
                AddBlockStatistics(teamId, teamTotalStatistics.BlockStatistics, play.Blocks);
                AddPuntStatistics(teamId, teamTotalStatistics.PuntStatistics, play.Punts);
                AddDownStatistics(teamId, teamTotalStatistics.DownStatistics, play.Down);
                AddScoreStatistics(teamId, teamTotalStatistics.ScoreStatistics, play.Score);
                AddPatStatistics(teamId, teamTotalStatistics.PatStatistics, play.Pat);
                AddPatDefenseStatistics(teamId, teamTotalStatistics.PatDefenseStatistics, play.PatDefense);
            }
            return teamTotalStatistics;
        }

        /// <summary>
        /// Adds the play's score record only when it exists and belongs to the requested team; a
        /// play with no score or a score for the other team leaves the totals unchanged.
        /// </summary>
        private void AddScoreStatistics(TeamId teamId, TotalScoreStatistics totalScore, ScoreStatistics score)
        {
            Guard.ArgumentNotNull(totalScore, nameof(totalScore));

            // The null check comes first, so TeamId is read only when a record is present.
            if (score == null || teamId != score.TeamId)
            {
                return;
            }
            totalScore.AppendStatistics(score);
        }

        /// <summary>
        /// Follows the same single-record pattern as the score: the down record is appended only
        /// when it is present and matches the team.
        /// </summary>
        private void AddDownStatistics(TeamId teamId, TotalDownStatistics totalDownStatistics, DownStatistics down)
        {
            Guard.ArgumentNotNull(totalDownStatistics, nameof(totalDownStatistics));

            if (down == null || teamId != down.TeamId)
            {
                return;
            }
            totalDownStatistics.AppendStatistics(down);
        }

        /// <summary>
        /// Array categories are filtered element by element. Example: punts for teams [A, B, A]
        /// with teamId A gives two AppendStatistics calls, and B's punt is ignored.
        /// </summary>
        private void AddPuntStatistics(TeamId teamId, TotalPuntStatistics puntStatistics, PuntStatistics[] punts)
        {
            Guard.ArgumentNotNull(puntStatistics, nameof(puntStatistics));

            // An empty array returns early, with the same result the filtered loop would give,
            // because Where over zero items yields nothing.
            if (punts == null || punts.Length == 0)
            {
                return;
            }

            // The filter reads TeamId from each element, so the array is expected to hold non-null
            // entries.
            foreach (var punt in punts.Where(x => x.TeamId == teamId))
            {
                puntStatistics.AppendStatistics(punt);
            }
        }

        /// <summary>
        /// Blocks check only for null; an empty array falls through to a filter that yields
        /// nothing, so the outcome matches the helpers that also test Length.
        /// </summary>
        private void AddBlockStatistics(TeamId teamId, TotalBlockStatistics totalBlockStatistics, BlockStatistics[] blocks)
        {
            Guard.ArgumentNotNull(totalBlockStatistics, nameof(totalBlockStatistics));

            if (blocks == null)
            {
                return;
            }

            foreach (var block in blocks.Where(x => x.TeamId == teamId))
            {
                totalBlockStatistics.AppendStatistics(block);
            }
        }

        /// <summary>
        /// Penalties are attributed to the team recorded on each penalty entry; only entries
        /// carrying this teamId reach the penalty totals.
        /// </summary>
        private void AddPenaltyStatistics(TeamId teamId, TotalPenaltyStatistics totalPenaltyStatistics, PenaltyStatistics[] penalties)
        {
            Guard.ArgumentNotNull(totalPenaltyStatistics, nameof(totalPenaltyStatistics));

            if (penalties == null)
            {
                return;
            }

            foreach (var penalty in penalties.Where(x => x.TeamId == teamId))
            {
                totalPenaltyStatistics.AppendStatistics(penalty);
            }
        }

        private void AddMiscellaneousStatistics(TeamId teamId, TotalMiscellaneousStatistics miscellaneousStatistics, MiscellaneousStatistics[] miscellaneous)
        {
            Guard.ArgumentNotNull(miscellaneousStatistics, nameof(miscellaneousStatistics));

            if (miscellaneous == null)
            {
                return;
            }

            foreach (var misc in miscellaneous.Where(x => x.TeamId == teamId))
            {
                miscellaneousStatistics.AppendStatistics(misc);
            }
        }

        /// <summary>
        /// A field goal is a single per-play record, appended only when present and credited to the
        /// requested team.
        /// </summary>
        private void AddFieldGoalStatistics(TeamId teamId, TotalFieldGoalStatistics fieldGoalStatistics, FieldGoalStatistics fieldGoal)
        {
            Guard.ArgumentNotNull(fieldGoalStatistics, nameof(fieldGoalStatistics));

            if (fieldGoal == null || teamId != fieldGoal.TeamId)
            {
                return;
            }
            fieldGoalStatistics.AppendStatistics(fieldGoal);
        }

        private void AddPassQbHurryStatistics(TeamId teamId, TotalPassQbHurryStatistics passQbHurryStatistics, PassQbHurryStatistics[] passQbHurries)
        {
            Guard.ArgumentNotNull(passQbHurryStatistics, nameof(passQbHurryStatistics));

            if (passQbHurries == null)
            {
                return;
            }

            foreach (var qbHurry in passQbHurries.Where(x => x.TeamId == teamId))
            {
                passQbHurryStatistics.AppendStatistics(qbHurry);
            }
        }

        /// <summary>
        /// A break-up is one record per play; the null check guards the TeamId read, and a
        /// mismatched team skips the append.
        /// </summary>
        private void AddPassBreakUpStatistics(TeamId teamId, TotalPassBreakUpStatistics passBreakUpStatistics, PassBreakUpStatistics passBreakUp)
        {
            Guard.ArgumentNotNull(passBreakUpStatistics, nameof(passBreakUpStatistics));

            if (passBreakUp == null || passBreakUp.TeamId != teamId)
            {
                return;
            }

            passBreakUpStatistics.AppendStatistics(passBreakUp);
        }

        /// <summary>
        /// Forced fumbles and fumbles are separate inputs with separate buckets, so a single play
        /// can add to both when both arrays contain this team's entries.
        /// </summary>
        private void AddForcedFumbleStatistics(TeamId teamId, TotalForcedFumbleStatistics forcedFumbleStatistics, ForcedFumbleStatistics[] forcedFumbles)
        {
            Guard.ArgumentNotNull(forcedFumbleStatistics, nameof(forcedFumbleStatistics));

            if (forcedFumbles == null)
            {
                return;
            }

            foreach (var forcedFumble in forcedFumbles.Where(x => x.TeamId == teamId))
            {
                forcedFumbleStatistics.AppendStatistics(forcedFumble);
            }
        }

        private void AddFumbleStatistics(TeamId teamId, TotalFumbleStatistics fumbleStatistics, FumbleStatistics[] fumbles)
        {
            Guard.ArgumentNotNull(fumbleStatistics, nameof(fumbleStatistics));

            if (fumbles == null)
            {
                return;
            }

            foreach (var fumble in fumbles.Where(x => x.TeamId == teamId))
            {
                fumbleStatistics.AppendStatistics(fumble);
            }
        }

        private void AddFumbleReturnStatistics(TeamId teamId, TotalFumbleReturnStatistics fumbleReturnStatistics, FumbleReturnStatistics[] fumbleReturns)
        {
            Guard.ArgumentNotNull(fumbleReturnStatistics, nameof(fumbleReturnStatistics));

            if (fumbleReturns == null)
            {
                return;
            }

            foreach (var fumbleReturn in fumbleReturns.Where(x => x.TeamId == teamId))
            {
                fumbleReturnStatistics.AppendStatistics(fumbleReturn);
            }
        }

        /// <summary>
        /// Interceptions in the play's array are totalled for whichever team each entry names,
        /// using the same null-then-filter pattern as the other array helpers.
        /// </summary>
        private void AddInterceptionStatistics(TeamId teamId, TotalInterceptionStatistics interceptionStatistics, InterceptionStatistics[] interceptions)
        {
            Guard.ArgumentNotNull(interceptionStatistics, nameof(interceptionStatistics));

            if (interceptions == null)
            {
                return;
            }

            foreach (var interception in interceptions.Where(x => x.TeamId == teamId))
            {
                interceptionStatistics.AppendStatistics(interception);
            }
        }

        private void AddReceivingStatistics(TeamId teamId, TotalReceivingStatistics totalReceivingStatistics, ReceivingStatistics[] receives)
        {
            Guard.ArgumentNotNull(totalReceivingStatistics, nameof(totalReceivingStatistics));

            if (receives == null)
            {
                return;
            }

            foreach (var receive in receives.Where(x => x.TeamId == teamId))
            {
                totalReceivingStatistics.AppendStatistics(receive);
            }
        }

        /// <summary>
        /// Passing is a single record per play. Null, or a record for the other team, leaves the
        /// pass totals untouched.
        /// </summary>
        private void AddPassStatistics(TeamId teamId, TotalPassStatistics totalPassStatisticsRoot, PassStatistics passStatistics)
        {
            Guard.ArgumentNotNull(totalPassStatisticsRoot, nameof(totalPassStatisticsRoot));

            if (passStatistics == null || passStatistics.TeamId != teamId)
            {
                return;
            }

            totalPassStatisticsRoot.AppendStatistics(passStatistics);
        }

        /// <summary>
        /// The loop variable holds one TackleStatistics entry despite its plural name, so each
        /// matching entry leads to one append.
        /// </summary>
        private void AddTackleStatistics(TeamId teamId, TotalTackleStatistics totalTackleStatistics, TackleStatistics[] tackleStatistics)
        {
            Guard.ArgumentNotNull(totalTackleStatistics, nameof(totalTackleStatistics));

            if (tackleStatistics == null || tackleStatistics.Length == 0)
            {
                return;
            }

            foreach (var tackles in tackleStatistics.Where(x => x.TeamId == teamId))
            {
                totalTackleStatistics.AppendStatistics(tackles);
            }
        }

        /// <summary>
        /// Rushes are filtered per entry. Example: rushes for [A, A, B] with teamId A adds two
        /// entries to the rush totals.
        /// </summary>
        private void AddRushStatistics(TeamId teamId, TotalRushStatistics totalRushStatistics, RushStatistics[] rushStatistics)
        {
            Guard.ArgumentNotNull(totalRushStatistics, nameof(totalRushStatistics));

            if (rushStatistics == null)
            {
                return;
            }

            foreach (var rushes in rushStatistics.Where(x => x.TeamId == teamId))
            {
                totalRushStatistics.AppendStatistics(rushes);
            }
        }

        /// <summary>
        /// Unlike every other helper, this one calls AddPlayerStatistics on its bucket, so a change
        /// to the kickoff totals type must keep that member.
        /// </summary>
        private void AddKickoffStatistics(TeamId teamId, TotalKickoffStatistics totalKickoffStatistics, KickoffStatistics kickoffStatistics)
        {
            Guard.ArgumentNotNull(totalKickoffStatistics, nameof(totalKickoffStatistics));

            if (kickoffStatistics == null || kickoffStatistics.TeamId != teamId)
            {
                return;
            }

            totalKickoffStatistics.AddPlayerStatistics(kickoffStatistics);
        }

        /// <summary>
        /// Receives either the kickoff-return or the punt-return array, depending on the caller.
        /// Which bucket it fills is decided solely by the totals object passed in.
        /// </summary>
        private void AddKickReturnStatistics(TeamId teamId, TotalKickReturnStatistics totalReturnStatistics, KickReturnStatistics[] playReturns)
        {
            Guard.ArgumentNotNull(totalReturnStatistics, nameof(totalReturnStatistics));

            if (playReturns == null || playReturns.Length == 0)
            {
                return;
            }

            foreach (var kickReturnStatistics in playReturns.Where(x => x.TeamId == teamId))
            {
                totalReturnStatistics.AppendStatistics(kickReturnStatistics);
            }
        }

        /// <summary>
        /// Points-after-touchdown entries are filtered by team like the other arrays; a null or
        /// empty array adds nothing.
        /// </summary>
        private void AddPatStatistics(TeamId teamId, TotalPatStatistics totalPatStatistics, PatStatistics[] patStatistics)
        {
            Guard.ArgumentNotNull(totalPatStatistics, nameof(totalPatStatistics));

            if (patStatistics == null || patStatistics.Length == 0)
            {
                return;
            }

            foreach (var pat in patStatistics.Where(x => x.TeamId == teamId))
            {
                totalPatStatistics.AppendStatistics(pat);
            }
        }

        /// <summary>
        /// Mirrors AddPatStatistics for the defensive side, appending only the entries whose TeamId
        /// matches the requested team.
        /// </summary>
        private void AddPatDefenseStatistics(TeamId teamId, TotalPatDefenseStatistics totalPatDefenseStatistics, PatDefenseStatistics[] patDefenseStatisticses)
        {
            Guard.ArgumentNotNull(totalPatDefenseStatistics, nameof(totalPatDefenseStatistics));

            if (patDefenseStatisticses == null || patDefenseStatisticses.Length == 0)
            {
                return;
            }

            foreach (var patDefense in patDefenseStatisticses.Where(x => x.TeamId == teamId))
            {
                totalPatDefenseStatistics.AppendStatistics(patDefense);
            }
        }
    }
}
