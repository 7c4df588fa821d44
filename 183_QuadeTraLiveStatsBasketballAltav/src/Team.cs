/*
 * Models one side of a game: its roster of players and staff, the ids of players on court, timeout
 * usage, and the rules a lineup or substitution must meet. Within this class, teams are made only
 * in pairs by CreateTeams, which links each team to the other as Opponent so that detail checks
 * and GetBothTeams can reach the other side. SetPlayers fills the roster and the active-id set
 * that CheckPlayerIsActive, the starting-five checks and the substitution checks all consult.
 * UpdatePlayerOnCourt replays lineup changes over the ordered game actions, stamps each action
 * with its on-court set and leaves the final set in PlayersOnCourt.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
    using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
    using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
    using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.Domain;

    /// <summary>
    /// Class Team.
    /// Implements the <see cref="QuadeTra.LiveStats.Domain.EntityBase{QuadeTra.LiveStats.Basketball.Altavel.Domain.TeamId}" />
    /// </summary>
    /// <seealso cref="QuadeTra.LiveStats.Domain.EntityBase{QuadeTra.LiveStats.Basketball.Altavel.Domain.TeamId}" />
    internal class Team : EntityBase<TeamId>
    {
        /// <summary>
        /// Allowed classification values, in half steps from 1 to 4.5. ValidatePlayers rejects any
        /// other value given for an active player, while an active player with no classification
        /// passes.
        /// </summary>
        private static readonly double[] ValidPlayerClassifications = { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5 };
        /// <summary>
        /// Fewest players a team may have on court after a substitution. The checks that replay
        /// later actions use the same floor.
        /// </summary>
        private const int MinPlayersOnCourtPerTeam = 2;
        /// <summary>
        /// Exact size of a starting five, and also the most players allowed on court at once.
        /// </summary>
        private const int MaxPlayersOnCourtPerTeam = 5;

        /// <summary>
        /// The activePlayers
        /// </summary>
        private readonly HashSet<int> activePlayers = new HashSet<int>();

        /// <summary>
        /// The members
        /// </summary>
        private readonly List<TeamMember> members = new List<TeamMember>();

        /// <summary>
        /// The players
        /// </summary>
        private readonly List<Player> players = new List<Player>();

        /// <summary>
        /// The timeouts
        /// </summary>
        private readonly List<int> timeouts = new List<int>();

        /// <summary>
        /// The maximum allowed timeouts count
        /// </summary>
        private int maxAllowedTimeoutsCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="Team"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private Team(TeamId id)
            : base(id)
        {
            // Read-only views over the backing lists, so later SetPlayers and SetTeamMembers
            // changes show through without these properties being replaced.
            Players = new System.Collections.ObjectModel.ReadOnlyCollection<Player>(this.players);
            Members = new System.Collections.ObjectModel.ReadOnlyCollection<TeamMember>(this.members);
            // No one is on court until a starting five is applied.
            PlayersOnCourt = new ReadOnlySet<int>();
        }

        /// <summary>
        /// Gets the players.
        /// </summary>
        /// <value>The players.</value>
        public IReadOnlyCollection<Player> Players { get; }

        /// <summary>
        /// Gets or sets the players on court.
        /// </summary>
        /// <value>The players on court.</value>
        public ReadOnlySet<int> PlayersOnCourt { get; set; }

        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <value>The members.</value>
        public IReadOnlyCollection<TeamMember> Members { get; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public TeamGeneralDetails Details { get; set; }

        /// <summary>
        /// Gets or sets the shooting direction.
        /// </summary>
        /// <value>The shooting direction.</value>
        public Location ShootingDirection { get; set; }

        /// <summary>
        /// Gets or sets the location of the bench.
        /// </summary>
        /// <value>The bench location.</value>
        public Location BenchLocation { get; set; }

        /// <summary>
        /// Gets or sets the jump ball player identifier.
        /// </summary>
        /// <value>The jump ball player identifier.</value>
        public int? JumpBallPlayerId { get; set; }

        /// <summary>
        /// Gets the opponent.
        /// </summary>
        /// <value>The opponent.</value>
        public Team Opponent { get; private set; }

        /// <summary>
        /// Gets the taken timeouts count.
        /// </summary>
        /// <value>The taken timeouts count.</value>
        public int TimeoutsTakenCount => this.timeouts.Count;

        /// <summary>
        /// Gets the count of the timeouts available.
        /// </summary>
        /// <value>The timeouts available count.</value>
        public int TimeoutsAvailableCount
        {
            get
            {
                // Clamps at zero when more timeouts were recorded than the cap allows; for
                // example, a cap of 2 with 3 taken gives 0 rather than -1.
                if (this.maxAllowedTimeoutsCount <= this.TimeoutsTakenCount)
                {
                    return 0;
                }

                return this.maxAllowedTimeoutsCount - this.TimeoutsTakenCount;
            }
        }

        /// <summary>
        /// Creates the teams.
        /// </summary>
        /// <returns>Tuple{Team}.</returns>
        public static Tuple<Team, Team> CreateTeams()
        {
            // The constructor is private, and each pair is linked both ways before being returned,
            // so Opponent is never null on teams made here.
            var team1 = new Team(TeamId.Team1);
            var team2 = new Team(TeamId.Team2);
            team1.Opponent = team2;
            team2.Opponent = team1;
            return Tuple.Create(team1, team2);
        }

        /// <summary>
        /// Gets the both teams.
        /// </summary>
        /// <returns>Tuple{Team}.</returns>
        public Tuple<Team, Team> GetBothTeams()
        {
            // For teams made by CreateTeams, the result is (Team1, Team2) whichever side it is
            // called on, because the Team2 side swaps itself with its Opponent.
            return this.Id != TeamId.Team1 ? Tuple.Create(this.Opponent, this) : Tuple.Create(this, this.Opponent);
        }

        /// <summary>
        /// Determines whether this instance is setup completed.
        /// </summary>
        /// <returns><c>true</c> if this instance is setup completed; otherwise, <c>false</c>.</returns>
        public bool IsSetupCompleted()
        {
            return this.Details != null && this.Players != null && this.Members != null;
        }

        /// <summary>
        /// Validates the details.
        /// </summary>
        /// <param name="teamDetails">The team details.</param>
        /// <param name="opponentDetails">The opponent details.</param>
        public static void ValidateDetails(TeamGeneralDetails teamDetails, TeamGeneralDetails opponentDetails)
        {
            // When either side has no details yet, there is nothing to compare, so the check
            // passes.
            if (teamDetails == null || opponentDetails == null)
            {
                return;
            }

            // Colors clash only when both the primary and the secondary colors match; a difference
            // in one of the two is enough.
            if (teamDetails.PrimaryColor == opponentDetails.PrimaryColor
                && teamDetails.SecondaryColor == opponentDetails.SecondaryColor)
            {
                ErrorCode.TeamsColorsMustDiffer.Throw(Domain.Properties.Resources.TeamsColorsMustDiffer);
            }

            // Short codes are compared ordinally ignoring case, so "abc" and "ABC" count as equal.
            if (string.Compare(teamDetails.ShortCode, opponentDetails.ShortCode, StringComparison.OrdinalIgnoreCase)
                == 0)
            {
                ErrorCode.TeamsShortCodesMustDiffer.Throw(Domain.Properties.Resources.TeamsShortCodesMustDiffer);
            }

            if ((string.IsNullOrEmpty(teamDetails.LongCode) == false)
                || (string.IsNullOrEmpty(teamDetails.LongCode) == false))
            {
                // Long codes are compared in the same case-insensitive way as short codes.
                if (string.Compare(teamDetails.LongCode, opponentDetails.LongCode, StringComparison.OrdinalIgnoreCase)
                    == 0)
                {
                    ErrorCode.TeamsLongCodesMustBeDiffer.Throw(
                        Domain.Properties.Resources.TeamsLongCodesMustBeDiffer);
                }
            }
        }

        /// <summary>
        /// Validates the players.
        /// </summary>
        /// <param name="items">The items.</param>
        public void ValidatePlayers(IEnumerable<Player> items)
        {
            // Collects the active players that pass their per-player checks, for the team-wide
            // checks after the loop.
            var activePlayrs = new List<Player>();

            foreach (var item in items)
            {
                // An inactive player is checked only for the captain flag. Shirt number, names and
                // classification are checked only for active players.
                if (!item.IsActive)
                {
                    if (item.IsCaptain)
                    {
                        throw ErrorCode.CaptainMustBeMarkedAsActivePlayer.Exception(null);
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(item.ShirtNumber))
                    {
                        ErrorCode.PlayerShirtNumberIsMissing.Throw(
                            string.Format(Domain.Properties.Resources.PlayerShirtNumberIsMissing, item.Id));
                    }

                    // Besides being present, the number must pass the ShirtNumber format check.
                    if (!ShirtNumber.IsValidShirtNumber(item.ShirtNumber))
                    {
                        ErrorCode.PlayerShirtNumberIsNotValid.Throw(
                            string.Format(
                                Domain.Properties.Resources.PlayerShirtNumberIsNotValid,
                                item.ShirtNumber));
                    }

                    if (string.IsNullOrEmpty(item.Name))
                    {
                        ErrorCode.MissingPersonName.Throw(
                            string.Format(Domain.Properties.Resources.MissingPersonName, item.ShirtNumber));
                    }

                    if (string.IsNullOrEmpty(item.Surname))
                    {
                        ErrorCode.MissingPersonSurname.Throw(
                            string.Format(Domain.Properties.Resources.MissingPersonSurname, item.ShirtNumber));
                    }

                    // A missing classification is accepted. A given one must equal one of the
                    // allowed values exactly, so 2.25 fails.
                    if (item.Classification.HasValue)
                    {
                        if (!ValidPlayerClassifications.Contains(item.Classification.Value))
                        {
                            ErrorCode.InvalidPlayerClassification.Throw(
                                string.Format(
                                    Domain.Properties.Resources.InvalidPlayerClassification,
                                    item.ShirtNumber,
                                    this.Details?.Name,
                                    item.Classification.Value));
                        }
                    }

                    activePlayrs.Add(item);
                }
            }

            // Counts only active players: a roster needs at least five of them, the size of a
            // starting five.
            if (activePlayrs.Count < 5)
            {
                ErrorCode.NotEnoughActivePlayers.Throw(
                    string.Format(Domain.Properties.Resources.NotEnoughActivePlayers, this.Details?.Name));
            }

            // Exactly one active player must be captain. An inactive captain was already thrown on
            // above, so this means exactly one captain on the whole roster.
            if (activePlayrs.Count(p => p.IsCaptain) != 1)
            {
                ErrorCode.TeamMustHaveExactlyOneCaptain.Throw(
                    string.Format(Domain.Properties.Resources.TeamMustHaveExactlyOneCaptain, this.Details?.Name));
            }

            // Validate that there are no two active players with same number
            var duplicatingPlayerNumbers = activePlayrs.Where(p => p.IsActive)
                .GroupBy(p => p.ShirtNumber)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .ToArray();

            // Shirt numbers are grouped by exact string, so "7" and "07" do not collide. All
            // repeated numbers go into one message, joined as "4, 12".
            if (duplicatingPlayerNumbers.Length != 0)
            {
                var duplicatingNumbersString = string.Join(", ", duplicatingPlayerNumbers);
                ErrorCode.DuplicatingPlayers.Throw(
                    string.Format(
                        Domain.Properties.Resources.DuplicatingPlayers,
                        this.Details?.Name,
                        duplicatingNumbersString));
            }
        }

        /// <summary>
        /// Gets the starting five.
        /// </summary>
        /// <returns>ReadOnlySet{System.Int32}.</returns>
        public ReadOnlySet<int> GetStartingFive()
        {
            // Built from the IsStarter flags written by SetStartingFive, not from PlayersOnCourt,
            // so it still returns the chosen starters after substitutions.
            return new ReadOnlySet<int>(this.players.Where(p => p.IsStarter).Select(p => p.Id));
        }

        /// <summary>
        /// Validates the starting five.
        /// </summary>
        /// <param name="startingFive">The starting five.</param>
        /// <param name="gameActions">The game actions.</param>
        public void ValidateStartingFive(
            ReadOnlySet<int> startingFive,
            IEnumerable<GameAction> gameActions = null)
        {
            // The proposed five must hold exactly five ids, and each id must be an active player
            // of this team.
            if (startingFive.Count != MaxPlayersOnCourtPerTeam)
            {
                ErrorCode.InvalidStartingFiveSize.Throw(
                    string.Format(Domain.Properties.Resources.InvalidStartingFiveSize, this.Id));
            }

            foreach (var playerId in startingFive)
            {
                this.CheckPlayerIsActive(playerId);
            }

            // Without game actions, only the lineup itself is checked.
            if (gameActions == null)
            {
                return;
            }

            // Working copy that this team's later substitutions are replayed onto, leaving the
            // argument unchanged.
            var tmpSet = new HashSet<int>(startingFive);

            // Now also check that players, previously added to game, are consistent with the new setting, if any
            foreach (var substitution in gameActions.OfType<Substitution>()
                .Where(item => item.Team == this && item.PlayerId.HasValue))
            {
                // The filter above guarantees that PlayerId has a value here.
                var playerId = substitution.PlayerId.GetValueOrDefault();
                switch (substitution.Action)
                {
                    case SubstitutionType.In:
                        // Add returns false when the player is already in the set, so a repeated
                        // In does not raise the count. Only a real addition past five fails; for
                        // example, five on court plus an In for a sixth player gives 6.
                        if (tmpSet.Add(playerId) && tmpSet.Count > MaxPlayersOnCourtPerTeam)
                        {
                            throw ErrorCode.SpecifiedStartingFiveResultsInTooManyPlayersOnCourtInLaterActions
                                .Exception(
                                    string.Format(
                                        Domain.Properties.Resources
                                            .SpecifiedStartingFiveResultsInTooManyPlayersOnCourtInLaterActions,
                                        this.Id));
                        }

                        break;
                    case SubstitutionType.Out:
                        // Likewise, only an actual removal that drops the set below two fails. An
                        // Out for someone not in the set is ignored.
                        if (tmpSet.Remove(playerId) && tmpSet.Count < MinPlayersOnCourtPerTeam)
                        {
                            throw ErrorCode.SpecifiedStartingFiveResultsInTooFewPlayersOnCourtInLaterActions.Exception(
                                string.Format(
                                    Domain.Properties.Resources
                                        .SpecifiedStartingFiveResultsInTooFewPlayersOnCourtInLaterActions,
                                    this.Id));
                        }

                        break;
                    default:
                        // Any substitution kind other than In or Out stops the check.
                        throw new InvalidOperationException(
                            string.Format(
                                Domain.Properties.Resources.UnexpectedSubstitutionActionEncountered,
                                substitution.Id,
                                substitution.Action));
                }
            }
        }

        /// <summary>
        /// Sets the starters.
        /// </summary>
        /// <param name="starters">The starters.</param>
        private void SetStarters(ICollection<int> starters)
        {
            // Every player is reassigned, so players left out of starters lose any earlier starter
            // flag.
            foreach (var player in this.Players)
            {
                player.IsStarter = starters.Contains(player.Id);
            }
        }

        /// <summary>
        /// Sets the starting five.
        /// </summary>
        /// <param name="starters">The starters.</param>
        /// <param name="gameActions">The game actions.</param>
        public void SetStartingFive(int[] starters, IEnumerable<GameAction> gameActions = null)
        {
            // A null array means no starters: all flags are cleared and the on-court replay starts
            // from an empty set.
            var startingFive = new ReadOnlySet<int>(starters ?? new int[] { });
            // Starter flags are written before the replay. No lineup checks run here;
            // ValidateStartingFive is a separate call.
            this.SetStarters(startingFive);
            this.UpdatePlayerOnCourt(startingFive, gameActions);
        }

        /// <summary>
        /// Validates the details.
        /// </summary>
        /// <param name="teamDetails">The team details.</param>
        public void ValidateDetails(TeamGeneralDetails teamDetails)
        {
            // Compares against the opponent's current details, which relies on the Opponent link
            // set by CreateTeams.
            ValidateDetails(teamDetails, this.Opponent.Details);
        }

        /// <summary>
        /// Sets the players.
        /// </summary>
        /// <param name="items">The items.</param>
        public void SetPlayers(IEnumerable<Player> items)
        {
            // A null roster clears the players, the active ids and the on-court set together.
            if (items == null)
            {
                this.players.Clear();
                this.activePlayers.Clear();
                this.PlayersOnCourt = new ReadOnlySet<int>(); // Clear players on court, since they are no more valid
                return;
            }

            // Cache existing starters
            var currentStarters = this.players.Where(x => x.IsStarter).ToArray();

            // The roster and active ids are rebuilt from scratch, so any id not in items is no
            // longer active.
            this.players.Clear();
            this.activePlayers.Clear();
            foreach (var item in items)
            {
                // Starter flags from the old roster are carried over by Id, so replacing a
                // player's record keeps whether that player starts; new ids start as non-starters.
                // SingleOrDefault throws if two old starters share an Id.
                item.IsStarter = currentStarters.SingleOrDefault(x => x.Id == item.Id)?.IsStarter == true;
                this.players.Add(item);
                if (item.IsActive)
                {
                    this.activePlayers.Add(item.Id);
                }
            }
        }

        /// <summary>
        /// Sets the team members.
        /// </summary>
        /// <param name="items">The items.</param>
        public void SetTeamMembers(IEnumerable<TeamMember> items)
        {
            // Replaces the whole staff list. Unlike SetPlayers there is no null branch, and
            // List.AddRange throws ArgumentNullException for null.
            this.members.Clear();
            this.members.AddRange(items);
        }

        /// <summary>
        /// Validates the player is active.
        /// </summary>
        /// <param name="playerId">The player identifier.</param>
        public void CheckPlayerIsActive(int playerId)
        {
            // Active ids come from the last SetPlayers call. The error message names the player by
            // shirt number when one is known.
            if (this.activePlayers.Contains(playerId))
            {
                return;
            }

            throw ErrorCode.PlayerIsNotActiveOrDoesNotBelongToTheTeam.Exception(
                string.Format(
                    Domain.Properties.Resources.PlayerIsNotActiveOrDoesNotBelongToTheTeam,
                    this.GetPlayerDisplayNumber(playerId),
                    this.Id));
        }

        /// <summary>
        /// Ensures the starting fives on count.
        /// </summary>
        public void EnsureStartingFivesOnCount()
        {
            // Checks the live on-court set, so a lineup must already have been applied through
            // SetStartingFive or UpdatePlayerOnCourt. Any count other than five fails.
            if (this.PlayersOnCourt.Count != MaxPlayersOnCourtPerTeam)
            {
                ErrorCode.CannotStartGameWhenTeamStartingFiveNotReady.Throw(
                    string.Format(
                        Domain.Properties.Resources.CannotStartGameWhenTeamStartingFiveNotReady,
                        this.Id));
            }
        }

        /// <summary>
        /// Validates the substitution.
        /// </summary>
        /// <param name="playersOnCourtBefore">The players on court before.</param>
        /// <param name="inPlayersIds">The in players identifiers.</param>
        /// <param name="outPlayersIds">The out players identifiers.</param>
        /// <param name="subsequentActions">The subsequent actions.</param>
        /// <returns>System.Nullable{Guid}.</returns>
        public Guid? ValidateSubstitution(
            ReadOnlySet<int> playersOnCourtBefore,
            ReadOnlySet<int> inPlayersIds,
            ReadOnlySet<int> outPlayersIds,
            IEnumerable<GameAction> subsequentActions)
        {
            // Checks the substitution itself and gets the resulting on-court set, which the replay
            // below then mutates.
            ISet<int> afterPlayersOnCourt = this.ValidateSubstitution(playersOnCourtBefore, inPlayersIds, outPlayersIds);
            // With no later actions there is nothing to replay, and the result is null.
            if (subsequentActions == null)
            {
                return default;
            }

            // Now also check that players, previously added to game, are consistent with the new substitution
            Substitution equivalentAction = null;
            foreach (var substitution in subsequentActions.OfType<Substitution>()
                .Where(item => item.Team == this && item.PlayerId.HasValue))
            {
                // Remembers the first of this team's substitutions among the later actions; its
                // GroupId is what this method returns.
                if (equivalentAction == null)
                {
                    equivalentAction = substitution;
                }

                var playerId = substitution.PlayerId.GetValueOrDefault();

                switch (substitution.Action)
                {
                    case SubstitutionType.In:
                        // Same replay rule as ValidateStartingFive: only a real addition that
                        // pushes the set past five fails, and only a real removal that drops it
                        // below two.
                        if (afterPlayersOnCourt.Add(playerId) && afterPlayersOnCourt.Count > MaxPlayersOnCourtPerTeam)
                        {
                            throw ErrorCode.SubstitutionResultsInTooManyPlayersOnCourtInLaterActions.Exception(
                                Domain.Properties.Resources.SubstitutionResultsInTooManyPlayersOnCourtInLaterActions);
                        }

                        break;
                    case SubstitutionType.Out:
                        if (afterPlayersOnCourt.Remove(playerId) && afterPlayersOnCourt.Count < MinPlayersOnCourtPerTeam)
                        {
                            throw ErrorCode.SubstitutionResultsInTooFewPlayersOnCourtInLaterActions.Exception(
                                Domain.Properties.Resources.SubstitutionResultsInTooFewPlayersOnCourtInLaterActions);
                        }

                        break;
                    default:
                        throw new InvalidOperationException(
                            string.Format(
                                Domain.Properties.Resources.SubstitutionActionNotSupported,
                                substitution.Action));
                }
            }

            // Null when no later substitution for this team carries a player id.
            return equivalentAction?.GroupId;
        }

        public ISet<int> ValidateSubstitution(
            ReadOnlySet<int> playersOnCourtBefore,
            ReadOnlySet<int> inPlayersIds,
            ReadOnlySet<int> outPlayersIds)
        {
            // The result starts as a copy of the current lineup, and the argument is not changed.
            var afterPlayersOnCourt = new HashSet<int>(playersOnCourtBefore);

            // Validate that we indeed have in and out players
            inPlayersIds.Concat(outPlayersIds).ForEach(this.CheckPlayerIsActive);

            // Perform changes and validate on each step
            foreach (var playerId in inPlayersIds)
            {
                // An In is checked against the lineup before the change, so a player cannot come
                // in while already on court.
                if (playersOnCourtBefore.Contains(playerId))
                {
                    throw ErrorCode.SubInCannotBeRegisteredForPlayerOnCourt.Exception(
                        Domain.Properties.Resources.SubInCannotBeRegisteredForPlayerOnCourt);
                }

                afterPlayersOnCourt.Add(playerId);
            }

            foreach (var playerId in outPlayersIds)
            {
                // An Out must name someone who was on court before the change.
                if (!playersOnCourtBefore.Contains(playerId))
                {
                    throw ErrorCode.SubOutCannotBeRegisteredForPlayerNotOnCourt.Exception(
                        Domain.Properties.Resources.SubOutCannotBeRegisteredForPlayerNotOnCourt);
                }

                afterPlayersOnCourt.Remove(playerId);
            }

            // Bounds apply to the final set only. For on court {1,2,3,4,5}, in {6} and out {1}
            // gives {2,3,4,5,6}, five players, which passes; in {6,7} and out {1} gives six
            // players, which fails.
            if (afterPlayersOnCourt.Count < MinPlayersOnCourtPerTeam)
            {
                throw ErrorCode.SubstitutionResultsInTooFewPlayersOnCourt.Exception(
                    string.Format(
                        Domain.Properties.Resources.SubstitutionResultsInTooFewPlayersOnCourt,
                        afterPlayersOnCourt.Count,
                        MinPlayersOnCourtPerTeam));
            }

            if (afterPlayersOnCourt.Count > MaxPlayersOnCourtPerTeam)
            {
                throw ErrorCode.SubstitutionResultsInTooManyPlayersOnCourt.Exception(
                    string.Format(
                        Domain.Properties.Resources.SubstitutionResultsInTooManyPlayersOnCourt,
                        afterPlayersOnCourt.Count,
                        MaxPlayersOnCourtPerTeam));
            }

            return afterPlayersOnCourt;
        }

        /// <summary>
        /// Combines lists of players in and  out into a list of player substitutions. It returns an array with all the
        /// individual substitutions. The size of the array will be the size of playersIn + size of playersOut
        /// </summary>
        /// <param name="playersIn">The in players.</param>
        /// <param name="playersOut">The out players.</param>
        /// <param name="getNextActionId">A function that returns the next action id</param>
        /// <returns>An array with all substitution actions</returns>
        public PlayerSubstitution[] NormalizeSubstitution(
            IReadOnlyCollection<int> playersIn,
            IReadOnlyCollection<int> playersOut,
            Func<int> getNextActionId)
        {
            // count is the next free slot, and the array is sized for every in and out id.
            var count = 0;
            var arr = new PlayerSubstitution[playersIn.Count + playersOut.Count];
            // Outs are paired with ins by position, and each pair yields its Out first, then its
            // In, each with a fresh action id. An id of 0 on either side is skipped, so for outs
            // [7, 9] and ins [4] with the gap given as 0, the result is Out 7, In 4, Out 9.
            foreach (var pair in Extensions.EnumerableExtensions.ZipWithDefault(playersOut, playersIn, Tuple.Create))
            {
                if (pair.Item1 != default(int)) // Fill out out-substitutions
                {
                    arr[count++] = new PlayerSubstitution(
                        getNextActionId.Invoke(),
                        SubstitutionType.Out,
                        pair.Item1);
                }

                if (pair.Item2 != default(int)) // Fill in in-substitutions
                {
                    arr[count++] = new PlayerSubstitution(getNextActionId.Invoke(), SubstitutionType.In, pair.Item2);
                }
            }

            return arr;
        }

        /// <summary>
        /// Processes the substitution.
        /// </summary>
        /// <param name="substitution">The substitution.</param>
        public ReadOnlySet<int> ProcessSubstitution(Substitution substitution)
        {
            // The substitution must carry a player id; processing stops without one.
            Guard.ArgumentNotNull(substitution, nameof(substitution));
            if (!substitution.PlayerId.HasValue)
            {
                throw new InvalidOperationException(
                    Domain.Properties.Resources.SubstitutionWithUnspecifiedPlayerEncountered);
            }

            // Starts from the lineup recorded on the substitution itself, not from this team's
            // PlayersOnCourt, so that record must be stamped first, as UpdatePlayerOnCourt does.
            var playerOnCourt = substitution.PlayersOnCourt[this.Id];
            // A substitution for the opponent leaves this team's lineup unchanged and returns the
            // recorded set.
            if (substitution.Team == this)
            {
                switch (substitution.Action)
                {
                    case SubstitutionType.In:
                        // The new lineup is taken from the return value of Add or Remove.
                        playerOnCourt = substitution.PlayersOnCourt[this.Id].Add(substitution.PlayerId.Value);
                        break;
                    case SubstitutionType.Out:
                        playerOnCourt = substitution.PlayersOnCourt[this.Id].Remove(substitution.PlayerId.Value);
                        break;
                    default:
                        throw new NotSupportedException(
                            string.Format(
                                Domain.Properties.Resources.SubstitutionWithUnsupportedSubtypeEncountered,
                                substitution.Action));
                }
            }

            return playerOnCourt;
        }

        /// <summary>
        /// Updates the players on court.
        /// </summary>
        /// <param name="playersOnCourt">The players on court.</param>
        /// <param name="gameActions">The game actions.</param>
        public void UpdatePlayerOnCourt(ReadOnlySet<int> playersOnCourt, IEnumerable<GameAction> gameActions)
        {
            // Actions are walked in the given order, so they must be chronological for each
            // stamped lineup to be right. A null list skips the replay and just stores the lineup.
            if (gameActions != null)
            {
                foreach (var gameAction in gameActions)
                {
                    // Set current players state
                    gameAction.PlayersOnCourt[this.Id] = playersOnCourt;

                    // Accumulate results of substitutions, if any
                    if (gameAction is Substitution substitution)
                    {
                        // The substitution itself keeps the lineup from before it, while every
                        // later action sees the updated set.
                        playersOnCourt = this.ProcessSubstitution(substitution);
                    }

                    // Child actions get the lineup that holds after this action; for a
                    // substitution, that is the updated set.
                    foreach (var actionChild in gameAction.GetDescendants())
                    {
                        actionChild.PlayersOnCourt[this.Id] = playersOnCourt;
                    }
                }
            }

            // Append the final state of players on court
            this.PlayersOnCourt = playersOnCourt;
        }

        /// <summary>
        /// Removes the first matching id; an id not in the list is ignored.
        /// </summary>
        public void RemoveTimeout(int id)
        {
            this.timeouts.Remove(id);
        }

        /// <summary>
        /// Duplicates are not checked, so the same id added twice counts as two timeouts taken.
        /// </summary>
        public void AddTimeout(int id)
        {
            this.timeouts.Add(id);
        }

        /// <summary>
        /// Sets a new cap and forgets all taken timeouts; for example, ResetTimeouts(2) leaves two
        /// available.
        /// </summary>
        public void ResetTimeouts(int maxAllowed)
        {
            this.maxAllowedTimeoutsCount = maxAllowed;
            this.timeouts.Clear();
        }

        /// <summary>
        /// Used in error messages: the player's shirt number when the player is on the roster with
        /// one, otherwise the id with a # prefix, such as "#12".
        /// </summary>
        private string GetPlayerDisplayNumber(int playerId)
        {
            var displayNumber = this.players
                .FirstOrDefault(p => p.Id == playerId)?.ShirtNumber;

            if (string.IsNullOrWhiteSpace(displayNumber))
            {
                displayNumber = $"#{playerId}";
            }

            return displayNumber;
        }
    }
}
