/*
 * Builds a per-team CalculatedFoulsModel from a fixture's full list of raw fouls. The model holds
 * the bonus count, the total count, per-player counts, simplified player and coach entries from
 * the injected calculator, player ejection reasons and disqualified coach ids. RecalculateFouls
 * publishes the model through FoulsUpdated. The setters store the current period, the personal
 * foul limit and the regulation period count, which the bonus count and subclass ejection checks
 * read, so they should be set before calculating. Subclasses provide the excluded subtypes and the
 * ejection rule.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking
{
    public abstract class FoulTrackerBase : IFoulTracker, IPlayerEjectionCalculator
    {
        private readonly ISimplifiedFoulCalculator _simplifiedFoulCalculator;

        protected PeriodInfoDto CurrentPeriod { get; set; }

        protected GenderDto Gender { get; set; }

        protected int NumberOfAllowedPersonalFouls { get; set; }

        protected int? PlayerFoulsCount { get; set; }

        protected int NumberOfRegulationPeriods { get; set; }

        /// <summary>
        /// Calls GetFoulsNotCounted on each access. Because it is read inside the count predicates,
        /// it is evaluated once per foul.
        /// </summary>
        public ActionSubtypeDto[] FoulsNotCounted => GetFoulsNotCounted();

        protected FoulTrackerBase(ISimplifiedFoulCalculator simplifiedFoulCalculator)
        {
            _simplifiedFoulCalculator = simplifiedFoulCalculator;
        }

        public abstract ActionSubtypeDto[] GetFoulsNotCounted();

        public abstract EjectionReason FindEjectionReason(long player, Foul[] allFouls);

        public event EventHandler<FoulsUpdatedEventArgs> FoulsUpdated;

        /// <summary>
        /// Splits fouls into Team1 and Team2, so fouls with any other TeamId are ignored. The
        /// simplified calculator runs once per team, and its coach entries also feed the
        /// disqualified-coach lists.
        /// </summary>
        public CalculatedFoulsModel CalculateFouls(string fixtureId, Foul[] fouls)
        {
            var calculatedFouls = new CalculatedFoulsModel();

            var team1Fouls = fouls.Where(f => f.TeamId == TeamIdDto.Team1).ToArray();
            var team2Fouls = fouls.Where(f => f.TeamId == TeamIdDto.Team2).ToArray();

            calculatedFouls.Team1FoulsCount = RecalculateTeamFoulsTowardsBonus(team1Fouls);
            calculatedFouls.Team1TotalFoulsCount = RecalculateTotalTeamFouls(team1Fouls);
            calculatedFouls.Team2FoulsCount = RecalculateTeamFoulsTowardsBonus(team2Fouls);
            calculatedFouls.Team2TotalFoulsCount = RecalculateTotalTeamFouls(team2Fouls);

            calculatedFouls.Team1PlayersFoulsCounts = RecalculatePlayersFoulsCounts(team1Fouls);
            calculatedFouls.Team2PlayersFoulsCounts = RecalculatePlayersFoulsCounts(team2Fouls);

            var team1SimplifiedFouls = _simplifiedFoulCalculator.CalculateFouls(fixtureId, team1Fouls);
            var team2SimplifiedFouls = _simplifiedFoulCalculator.CalculateFouls(fixtureId, team2Fouls);

            calculatedFouls.Team1PlayersFouls = team1SimplifiedFouls.PlayerFouls;
            calculatedFouls.Team2PlayersFouls = team2SimplifiedFouls.PlayerFouls;

            calculatedFouls.Team1CoachFouls = team1SimplifiedFouls.CoachFouls;
            calculatedFouls.Team2CoachFouls = team2SimplifiedFouls.CoachFouls;

            calculatedFouls.Team1PlayersEjected = RecalculatePlayersEjected(team1Fouls);
            calculatedFouls.Team2PlayersEjected = RecalculatePlayersEjected(team2Fouls);

            calculatedFouls.Team1CoachesDisqualified = CalculateCoachesDisqualified(team1SimplifiedFouls.CoachFouls).ToList();
            calculatedFouls.Team2CoachesDisqualified = CalculateCoachesDisqualified(team2SimplifiedFouls.CoachFouls).ToList();

            return calculatedFouls;
        }

        /// <summary>
        /// CalculateFouls alone raises nothing. Only this method notifies subscribers.
        /// </summary>
        public void RecalculateFouls(string fixtureId, Foul[] allFouls)
        {
            var calculatedFouls = CalculateFouls(fixtureId, allFouls);
            RaiseFoulsUpdated(new FoulsUpdatedEventArgs(fixtureId, calculatedFouls));
        }

        public void SetPeriod(PeriodInfoDto period)
        {
            CurrentPeriod = period;
        }

        public void SetGender(GenderDto gender)
        {
            Gender = gender;
        }

        public void SetNumberOfAllowedPersonalFouls(int numberOfAllowedPersonalFouls)
        {
            NumberOfAllowedPersonalFouls = numberOfAllowedPersonalFouls;
        }

        public void SetNumberOfRegulationPeriods(int numberOfRegulationPeriods)
        {
            NumberOfRegulationPeriods = numberOfRegulationPeriods;
        }

        /// <summary>
        /// Returns 0 until a period is set. In overtime, fouls from the last regulation period and
        /// from every overtime period add up. Example: with 4 regulation periods, fouls in period 4
        /// and in any overtime count. Otherwise, only fouls with the same period number and
        /// overtime flag as the current period count.
        /// </summary>
        protected int RecalculateTeamFoulsTowardsBonus(IEnumerable<Foul> teamFouls)
        {
            if (CurrentPeriod == null)
                return 0;

            return CurrentPeriod.IsOvertime
                ? teamFouls.Count(teamFoul => (teamFoul.Period.Number == NumberOfRegulationPeriods || teamFoul.Period.IsOvertime) && teamFoul.Type.NotIn(FoulsNotCounted))
                : teamFouls.Count(teamFoul => teamFoul.Period.Number == CurrentPeriod.Number && teamFoul.Period.IsOvertime == CurrentPeriod.IsOvertime && teamFoul.Type.NotIn(FoulsNotCounted));
        }

        protected int RecalculateTotalTeamFouls(IEnumerable<Foul> teamFouls)
        {
            return teamFouls.Count(teamFoul => teamFoul.Type.NotIn(FoulsNotCounted));
        }

        /// <summary>
        /// Excluded subtypes are skipped, and so are fouls for which GetPlayerId yields null. Each
        /// remaining foul adds one to that player's count.
        /// </summary>
        protected Dictionary<long, int> RecalculatePlayersFoulsCounts(Foul[] teamFouls)
        {
            var playerFouls = new Dictionary<long, int>();
            foreach (var foul in teamFouls.Where(f => f.Type.NotIn(FoulsNotCounted)))
            {
                var playerId = foul.PersonReference.GetPlayerId();
                if (playerId != null)
                {
                    if (playerFouls.TryGetValue(playerId.Value, out var fouls))
                    {
                        playerFouls[playerId.Value] = fouls + 1;
                    }
                    else
                    {
                        playerFouls.Add(playerId.Value, 1);
                    }
                }
            }

            return playerFouls;
        }

        /// <summary>
        /// Gives one entry for each distinct player id among the team's fouls, including players
        /// whose reason is EjectionReason.None. Distinct runs before ToDictionary so that no key is
        /// added twice.
        /// </summary>
        protected Dictionary<long, EjectionReason> RecalculatePlayersEjected(Foul[] teamFouls)
        {
            return teamFouls.Where(f => f.PersonReference.IsPlayer(out var _))
                .Select(f => f.PersonReference.PersonId)
                .Distinct()
                .ToArray()
                .ToDictionary(player => player.GetValueOrDefault(), player => FindEjectionReason(player.GetValueOrDefault(), teamFouls));
        }

        /// <summary>
        /// A coach counts as disqualified when any of their simplified entries is Disqualifying or
        /// GameDisqualification. The ids are yielded lazily and turned into a list by
        /// CalculateFouls.
        /// </summary>
        protected IEnumerable<long> CalculateCoachesDisqualified(Dictionary<long, SimplifiedFoul[]> coachFouls)
        {
            foreach (var kvp in coachFouls)
            {
                if (kvp.Value.Any(x => x.Type is SimplifiedFoulType.Disqualifying or SimplifiedFoulType.GameDisqualification))
                {
                    yield return kvp.Key;
                }
            }
        }

        protected void RaiseFoulsUpdated(FoulsUpdatedEventArgs args)
        {
            // With no subscribers, the null-conditional call does nothing.
            FoulsUpdated?.Invoke(this, args);
        }
    }
}
