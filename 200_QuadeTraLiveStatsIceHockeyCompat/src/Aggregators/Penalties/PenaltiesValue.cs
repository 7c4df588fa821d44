/*
 * Holds one fixture's penalty state as keyed lookup tables and produces flat penalty rows on
 * demand. Setup methods fill the periods, teams, rosters and ruleset durations. Penalty actions
 * are stored with their fouls keyed by FoulServeEndId, and foul-serve-end actions are stored by
 * their own action id. GetPenalties emits one row per foul, taking penalties in action order, and
 * joins each foul to its period, team, duration, players and any matching serve end. Initialize
 * creates empty tables both at construction and at the start of rebootstrapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;


namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties
{
    public class PenaltiesValue : AggregatedValueBase
    {
        /// <summary>
        /// Keyed by period aggregate id; supplies the sequence number shown as the period number.
        /// </summary>
        private Dictionary<Guid, PeriodInfo> periods;
        /// <summary>
        /// Keyed by penalty action id; an update replaces the whole entry, including its fouls.
        /// </summary>
        private Dictionary<Guid, PenaltyInfo> penalties;
        /// <summary>
        /// Keyed by the serve-end action's id. GetPenalties matches these keys against a foul's
        /// FoulId, which is the foul's FoulServeEndId.
        /// </summary>
        private Dictionary<Guid, FoulServeInfo> servedFouls;
        private Dictionary<TeamId, TeamInfo> teams;
        /// <summary>
        /// One roster per team, keyed by player id. Player lookups always go through the foul's own
        /// TeamId.
        /// </summary>
        private Dictionary<TeamId, Dictionary<Guid, PlayerInfo>> players;
        /// <summary>
        /// Empty until SetRuleset runs; every foul's PenaltyType must have an entry here before
        /// GetPenalties is called.
        /// </summary>
        private Dictionary<PenaltyType, int> penaltyDurations;

        public PenaltiesValue(string fixtureId)
        {
            FixtureId = fixtureId;

            Initialize();
        }

        /// <summary>
        /// Replaces the whole duration map. ToDictionary throws ArgumentException if the ruleset
        /// lists the same PenaltyType twice.
        /// </summary>
        public void SetRuleset(Ruleset ruleset)
        {
            penaltyDurations = ruleset.PenaltyDurations.ToDictionary(x => x.PenaltyType, x => x.Duration);
        }

        /// <summary>
        /// Keyed by TeamId, so a repeated update for the same team overwrites the earlier details.
        /// </summary>
        public void SetTeam(TeamDetails team)
        {
            teams[team.TeamId] = new TeamInfo
            {
                TeamId = team.TeamId,
                TeamAdvantage = team.TeamAdvantage,
                ShortCode = team.ShortCode,
            };
        }

        /// <summary>
        /// Replaces the team's whole roster. A player who is dropped but still referenced by a foul
        /// makes GetPenalties throw KeyNotFoundException. Duplicate player ids make ToDictionary
        /// throw.
        /// </summary>
        public void SetPlayers(TeamId teamId, IEnumerable<Player> newPlayers)
        {
            players[teamId] = newPlayers.ToDictionary(x => x.Id, x => new PlayerInfo
            {
                Id = x.Id,
                JerseyNumber = x.JerseyNumber,
                FirstName = x.FirstName,
                LastName = x.LastName
            });
        }

        /// <summary>
        /// A period set up again under the same id overwrites its sequence number.
        /// </summary>
        public void AddPeriod(Guid periodId, int sequenceNumber)
        {
            periods[periodId] = new PeriodInfo
            {
                Id = periodId,
                SequenceNumber = sequenceNumber
            };
        }
        /// <summary>
        /// The penalty is rebuilt from the action each time, so fouls missing from an updated
        /// action disappear from the output.
        /// </summary>
        public void AddOrUpdatePenalty(PenaltyAction action)
        {
            var penaltyInfo = CreatePenaltyInfo(action);
            penalties[action.Id] = penaltyInfo;
        }

        /// <summary>
        /// Each foul copies the clock values and the period from the parent action. Fouls sharing a
        /// FoulServeEndId collapse into the last one. PeriodId.Value throws
        /// InvalidOperationException if the action has fouls but no period.
        /// </summary>
        private static PenaltyInfo CreatePenaltyInfo(PenaltyAction action)
        {
            var penaltyInfo = new PenaltyInfo
            {
                Id = action.Id,
                Fouls = new Dictionary<Guid, FoulInfo>(),
                ActionOrderNumber = action.OrderNumber,
                LinkedPenaltyShotId = action.LinkedPenaltyShotId
            };

            // A null Fouls list leaves an empty dictionary, so the penalty is stored but produces
            // no rows.
            if (action.Fouls != null)
            {
                foreach (var foul in action.Fouls)
                {
                    penaltyInfo.Fouls[foul.FoulServeEndId] = new FoulInfo
                    {
                        FoulId = foul.FoulServeEndId,
                        FoulType = foul.FoulType,
                        PenaltyType = foul.PenaltyType,
                        GameClock = action.GameClock,
                        GameClockElapsed = action.GameClockElapsed,
                        PeriodId = action.PeriodId.Value,
                        TeamId = foul.TeamId,
                        PenaltyPlayerId = foul.PlayerId,
                        ServingPlayerId = foul.ServedByPlayerId,
                        CausesPowerPlay = foul.StartsPowerPlay,
                    };
                }
            }

            return penaltyInfo;
        }

        /// <summary>
        /// Removing an unknown id does nothing, because Dictionary.Remove just returns false.
        /// </summary>
        public void RemovePenalty(PenaltyAction action)
        {
            penalties.Remove(action.Id);
        }

        /// <summary>
        /// PeriodId.Value throws InvalidOperationException if the serve-end action carries no
        /// period.
        /// </summary>
        public void AddOrUpdatePenaltyServed(FoulServeEndAction action)
        {
            servedFouls[action.Id] = new FoulServeInfo
            {
                FoulServeEndGameClock = action.GameClock,
                FoulServeEndPeriodId = action.PeriodId.Value,
                ActionOrderNumber = action.OrderNumber
            };
        }

        public void RemovePenaltyServed(FoulServeEndAction action)
        {
            servedFouls.Remove(action.Id);
        }

        /// <summary>
        /// Penalties are ordered by action order number. Fouls within one penalty follow the
        /// dictionary's enumeration order. Every lookup uses the indexer, so a missing period,
        /// team, duration or player throws KeyNotFoundException instead of skipping the row.
        /// </summary>
        public IReadOnlyList<AggregatedPenalty> GetPenalties()
        {
            var penaltiesList = new List<AggregatedPenalty>();

            foreach (var penalty in penalties.Values.OrderBy(x => x.ActionOrderNumber))
            {
                foreach (var foul in penalty.Fouls.Values)
                {
                    var period = periods[foul.PeriodId];
                    var team = teams[foul.TeamId];
                    var penaltyDuration = penaltyDurations[foul.PenaltyType];
                    // A null player id means no player lookup. The penalty player then falls back
                    // to jersey "TM" and first name "TEAM" with a null last name, while the
                    // serving player's fields all stay null.
                    var penaltyPlayer = foul.PenaltyPlayerId == null ? null : players[foul.TeamId][foul.PenaltyPlayerId.Value];
                    var servingPlayer = foul.ServingPlayerId == null ? null : players[foul.TeamId][foul.ServingPlayerId.Value];

                    var aggregatedPenalty = new AggregatedPenalty
                    {
                        PenaltyId = penalty.Id,
                        FoulId = foul.FoulId,
                        GameClock = foul.GameClock,
                        GameClockElapsed = foul.GameClockElapsed,

                        PeriodId = period.Id,
                        PenaltyPeriodNumber = period.SequenceNumber,
                        TeamId = team.TeamId,
                        TeamCode = team.ShortCode,
                        TeamAdvantage = team.TeamAdvantage,
                        FoulType = foul.FoulType,
                        PenaltyDuration = penaltyDuration,
                        PenaltyType = foul.PenaltyType,
                        PenaltyPlayerId = penaltyPlayer?.Id,
                        PenaltyPlayerJerseyNumber = penaltyPlayer?.JerseyNumber ?? "TM",
                        PenaltyPlayerFirstName = penaltyPlayer?.FirstName ?? "TEAM",
                        PenaltyPlayerLastName = penaltyPlayer?.LastName,
                        ServingPlayerId = servingPlayer?.Id,
                        ServingPlayerJerseyNumber = servingPlayer?.JerseyNumber,
                        ServingPlayerFirstName = servingPlayer?.FirstName,
                        ServingPlayerLastName = servingPlayer?.LastName,
                        CausesPowerPlay = foul.CausesPowerPlay,
                        LinkedPenaltyShotId = penalty.LinkedPenaltyShotId
                    };

                    // Flags are combined with OR. For example, a Minor foul that starts a power
                    // play ends with StartsPowerPlay | Minor. Penalty types other than the three
                    // listed get no type flag.
                    if (foul.CausesPowerPlay)
                    {
                        aggregatedPenalty.PenaltyFlag |= PenaltyFlag.StartsPowerPlay;
                    }    

                    switch (foul.PenaltyType)
                    {
                        case PenaltyType.Minor:
                            {
                                aggregatedPenalty.PenaltyFlag |= PenaltyFlag.Minor;
                                break;
                            }
                        case PenaltyType.Major:
                            {
                                aggregatedPenalty.PenaltyFlag |= PenaltyFlag.Major;
                                break;
                            }
                        case PenaltyType.GameMisconduct:
                            {
                                aggregatedPenalty.PenaltyFlag |= PenaltyFlag.GameMisconduct;
                                break;
                            }
                    }

                    penaltiesList.Add(aggregatedPenalty);

                    // The serve-end record is found by the foul id. If none has arrived, the
                    // FoulServeEnd fields keep their defaults; if one has, its period must exist
                    // in periods.
                    if (servedFouls.TryGetValue(aggregatedPenalty.FoulId, out var playerServed))
                    {
                        var serveEndPeriod = periods[playerServed.FoulServeEndPeriodId];
                        aggregatedPenalty.FoulServeEndPeriodId = serveEndPeriod.Id;
                        aggregatedPenalty.FoulServeEndPeriodNumber = serveEndPeriod.SequenceNumber;
                        aggregatedPenalty.FoulServeEndGameClock = playerServed.FoulServeEndGameClock;
                    }
                }
            }

            // Copies the rows into an array that is detached from the working list.
            return penaltiesList.ToArray();
        }

        /// <summary>
        /// Calls the base method, then clears every table, so replayed events rebuild the state
        /// from empty. Entries that the replay no longer produces do not survive.
        /// </summary>
        public override void StartRebootstrapping (){
            base.StartRebootstrapping();

            Initialize();
        }

        /// <summary>
        /// penaltyDurations is reset too, so until the ruleset arrives again any foul makes
        /// GetPenalties throw.
        /// </summary>
        private void Initialize()
        {
            penalties = new Dictionary<Guid, PenaltyInfo>();
            periods = new Dictionary<Guid, PeriodInfo>();
            penaltyDurations = new Dictionary<PenaltyType, int>();
            players = new Dictionary<TeamId, Dictionary<Guid, PlayerInfo>>();
            teams = new Dictionary<TeamId, TeamInfo>();
            servedFouls = new Dictionary<Guid, FoulServeInfo>();
        }

        /// <summary>
        /// Fouls is keyed by foul id; ActionOrderNumber sets the order of penalties in the output.
        /// </summary>
        private class PenaltyInfo
        {
            public Guid Id { get; set; }
            public Dictionary<Guid, FoulInfo> Fouls { get; set; }
            public int ActionOrderNumber { get; set; }
            public Guid? LinkedPenaltyShotId { get; set; }
        }

        /// <summary>
        /// Period and clock values are copied from the parent penalty action, so all fouls of one
        /// penalty share them.
        /// </summary>
        private class FoulInfo
        {
            public Guid FoulId { get; set; }
            public Guid PeriodId { get; set; }
            public TimeSpan GameClock { get; set; }
            public TimeSpan GameClockElapsed { get; set; }
            public FoulType? FoulType { get; set; }
            public PenaltyType PenaltyType { get; set; }
            public TeamId TeamId { get; set; }
            public Guid? PenaltyPlayerId { get; set; }
            public Guid? ServingPlayerId { get; set; }
            public bool CausesPowerPlay { get; set; }
        }

        /// <summary>
        /// Period and clock at which serving of the foul ended, looked up by foul id during
        /// GetPenalties.
        /// </summary>
        private class FoulServeInfo
        {
            public Guid FoulServeEndPeriodId { get; set; }
            public TimeSpan FoulServeEndGameClock { get; set; }
            public int ActionOrderNumber { get; set; }
        }


        /// <summary>
        /// Team data copied from TeamDetails, kept so rows can show the short code and advantage.
        /// </summary>
        private class TeamInfo
        {
            public TeamAdvantage TeamAdvantage { get; set; }
            public TeamId TeamId { get; set; }
            public string ShortCode { get; set; }
        }

        /// <summary>
        /// Roster entry used to fill the player id, jersey and name columns of a row.
        /// </summary>
        private class PlayerInfo
        {
            public Guid Id { get; set; }
            public string JerseyNumber { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
        }

        /// <summary>
        /// Maps a period id to the sequence number shown as the period number.
        /// </summary>
        private class PeriodInfo
        {
            public Guid Id { get; set; }
            public int SequenceNumber { get; set; }
        }
    }
}
