/*
 * Holds one side of a fixture: roster, team members, details and court state, paired with its
 * opponent at creation. SetPlayers and SetTeamMembers merge incoming data into private lists and
 * keep a set of active player ids in step. The validation methods read that state and report
 * problems through ErrorCode. Starting fives live as IsStarter flags on the players, while
 * PlayersOnCourt is a separate set assigned from outside.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal sealed class Team : EntityBase<TeamIdDto>
    {
        /// <summary>
        /// Private, so teams come only from CreateTeams, which links both opponents. Players and
        /// Members are read-only views over the private lists, so later changes to those lists show
        /// through them.
        /// </summary>
        private Team(TeamIdDto id)
            : base(id)
        {
            Players = new ReadOnlyCollection<Player>(_players);
            Members = new ReadOnlyCollection<TeamMember>(_members);
            PlayersOnCourt = new Core.ReadOnlySet<long>();
        }

        /// <summary>
        /// Size that both a starting five and the on-court set must match exactly.
        /// </summary>
        private const int MaxPlayersOnCourtPerTeam = 5;

        /// <summary>
        /// Allowed classifications, 1 to 4.5 in steps of 0.5, matched by exact double equality: 2.5
        /// passes, 5 or 2.25 fails; a player with no classification skips the check.
        /// </summary>
        private static readonly double[] _validPlayerClassifications = { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5 };

        /// <summary>
        /// LiveStats ids of active players, maintained by SetPlayers and read by
        /// CheckPlayerIsActive.
        /// </summary>
        private readonly HashSet<long> _activePlayers = new HashSet<long>();
        private readonly List<TeamMember> _members = new List<TeamMember>();
        private readonly List<Player> _players = new List<Player>();

        public IReadOnlyCollection<Player> Players { get; }
        public Core.ReadOnlySet<long> PlayersOnCourt { get; set; }
        public IReadOnlyCollection<TeamMember> Members { get; }

        /// <summary>
        /// Gets the details of the team
        /// </summary>
        public TeamGeneralDetails Details { get; set; }

        /// <summary>
        /// Gets the shooting direction of the team
        /// </summary>
        public Location ShootingDirection { get; set; }

        /// <summary>
        /// Bench location of the team
        /// </summary>
        public Location BenchLocation { get; set; }

        /// <summary>
        /// Id of the player who is taking the jump ball for the team
        /// </summary>
        public long? JumpBallPlayerId { get; set; }

        public Team Opponent { get; private set; }

        /// <summary>
        /// Creates initialized instances of the two teams
        /// </summary>
        public static Tuple<Team, Team> CreateTeams()
        {
            // Each team points at the other, so ValidateDetails(teamDetails) can read
            // Opponent.Details directly.
            var team1 = new Team(TeamIdDto.Team1);
            var team2 = new Team(TeamIdDto.Team2);
            team1.Opponent = team2;
            team2.Opponent = team1;

            return Tuple.Create(team1, team2);
        }

        public bool IsSetupCompleted()
        {
            return Details != null && Players != null && Members != null;
        }

        public static void ValidateDetails(TeamGeneralDetails teamDetails, TeamGeneralDetails opponentDetails)
        {
            if (teamDetails == null || opponentDetails == null)
                return;
            
            // team colors must be different than opponent team colors
            if (teamDetails.PrimaryColor == opponentDetails.PrimaryColor &&
                teamDetails.SecondaryColor == opponentDetails.SecondaryColor)
            {
                // Only a match on both colors reaches this; the same primary with a different
                // secondary passes.
                ErrorCode.TeamsColorsMustDiffer.Throw(Properties.Resources.TeamsColorsMustDiffer);
            }

            // team external short code must be different than opponent external short code
            if (string.Compare(teamDetails.ShortCode, opponentDetails.ShortCode, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Case is ignored, so "bos" and "BOS" count as the same short code.
                ErrorCode.TeamsShortCodesMustDiffer.Throw(Properties.Resources.TeamsShortCodesMustDiffer);
            }

            // team external long code must be different than opponent external long code (if supplied)
            if (!string.IsNullOrWhiteSpace(teamDetails.LongCode) || !string.IsNullOrWhiteSpace(opponentDetails.LongCode))
            {
                // Entered only when at least one long code is non-blank, so two blank long codes
                // pass.
                if (string.Compare(teamDetails.LongCode, opponentDetails.LongCode, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ErrorCode.TeamsLongCodesMustBeDiffer.Throw(Properties.Resources.TeamsLongCodesMustBeDiffer);
                }
            }

            // two teams cannot have same advantage
            if (teamDetails.TeamAdvantage == opponentDetails.TeamAdvantage &&
                teamDetails.TeamAdvantage.In(TeamAdvantageDto.Home, TeamAdvantageDto.Away))
            {
                // A shared advantage fails only when it is Home or Away; other shared values, such
                // as Unknown on both sides, pass here.
                ErrorCode.BothTeamsCannotHaveSameAdvantage.Throw(Properties.Resources.BothTeamsCannotHaveSameAdvantage);
            }
            
            // if one teams advantage get set, the other team has to be set as well
            if ((teamDetails.TeamAdvantage != TeamAdvantageDto.Unknown && opponentDetails.TeamAdvantage == TeamAdvantageDto.Unknown)
                || (opponentDetails.TeamAdvantage != TeamAdvantageDto.Unknown && teamDetails.TeamAdvantage == TeamAdvantageDto.Unknown))
            {
                // Unknown on exactly one side fails, e.g. Home against Unknown; both set or both
                // Unknown passes.
                ErrorCode.AdvantageHasToBeSetForBothTeams.Throw(Properties.Resources.AdvantageHasToBeSetForBothTeams);
            }
        }

        /// <summary>
        /// An inactive captain fails at once; other inactive players are skipped. For each active
        /// player the order is shirt present, shirt valid, name, surname, classification, so the
        /// first failing rule decides the error. Count, captain and duplicate-number rules run
        /// after the loop.
        /// </summary>
        public void ValidatePlayers(IEnumerable<Player> items)
        {
            var requiredActivePlayersCount = 5;

            var activePlayers = new List<Player>();

            foreach (var player in items)
            {
                if (!player.IsActive)
                {
                    if (player.IsCaptain)
                        throw ErrorCode.CaptainMustBeMarkedAsActivePlayer.Exception();
                    continue;
                }

                if (string.IsNullOrWhiteSpace(player.ShirtNumber))
                    ErrorCode.PlayerShirtNumberIsMissing.Throw(string.Format(Properties.Resources.PlayerShirtNumberIsMissing, player.Id));

                // One or two characters parsing to 0–99, so "7" and "00" pass while "100" fails.
                if (!ShirtNumber.IsValidShirtNumber(player.ShirtNumber))
                    ErrorCode.PlayerShirtNumberIsNotValid.Throw(string.Format(Properties.Resources.PlayerShirtNumberIsNotValid, player.ShirtNumber));

                if (string.IsNullOrEmpty(player.Name))
                    ErrorCode.MissingPersonName.Throw(string.Format(Properties.Resources.MissingPersonName, player.ShirtNumber));

                if (string.IsNullOrEmpty(player.Surname))
                    ErrorCode.MissingPersonSurname.Throw(string.Format(Properties.Resources.MissingPersonSurname, player.ShirtNumber));

                if (player.Classification.HasValue && !_validPlayerClassifications.Contains(player.Classification.Value))
                    ErrorCode.InvalidPlayerClassification.Throw(string.Format(Properties.Resources.InvalidPlayerClassification, player.ShirtNumber,
                        Details?.Name, player.Classification.Value));

                activePlayers.Add(player);
            }

            if (activePlayers.Count < requiredActivePlayersCount)
                ErrorCode.NotEnoughActivePlayers.Throw(string.Format(Properties.Resources.NotEnoughActivePlayers, Details?.Name));

            // More than one active captain fails; inactive captains never reach this list.
            if (activePlayers.Count(p => p.IsCaptain) > 1)
                ErrorCode.TeamMustHaveExactlyOneCaptain.Throw(string.Format(Properties.Resources.TeamMustHaveExactlyOneCaptain, Details?.Name));

            // Numbers are grouped as plain strings, so "7" and "07" are distinct; every repeated
            // number is listed, joined with ", ".
            var activePlayersWithDuplicateShirtNumbers = activePlayers.Where(p => p.IsActive).GroupBy(p => p.ShirtNumber).Where(g => g.Count() > 1).Select(g => g.Key).ToArray();
            if (activePlayersWithDuplicateShirtNumbers.Length > 0)
            {
                var numbers = string.Join(", ", activePlayersWithDuplicateShirtNumbers);
                ErrorCode.DuplicatingPlayers.Throw(string.Format(Properties.Resources.DuplicatingPlayers, Details?.Name, numbers));
            }
        }
        
        /// <summary>
        /// Rebuilt from the IsStarter flags on each call; its size is not checked here.
        /// </summary>
        public Core.ReadOnlySet<long> GetStartingFive()
        {
            return new Core.ReadOnlySet<long>(_players.Where(p => p.IsStarter).Select(p => p.Id.LiveStatsId));
        }

        public void SetStartingFive(long[] starters)
        {
            // A null array becomes an empty set, which clears IsStarter on every player.
            var startersSet = new Core.ReadOnlySet<long>(starters ?? Array.Empty<long>());

            SetStarters(startersSet);
        }

        #region Game fixture configuration

        /// <summary>
        /// Validates team and opponent team details
        /// </summary>
        public void ValidateDetails(TeamGeneralDetails teamDetails)
        {
            ValidateDetails(teamDetails, Opponent.Details);
        }

        public void SetPlayers(IEnumerable<Player> players)
        {
            // A null list clears players, active ids and players on court; team members are
            // untouched.
            if (players == null)
            {
                _players.Clear();
                _activePlayers.Clear();
                PlayersOnCourt = new Core.ReadOnlySet<long>();
                return;
            }

            // Snapshot taken before the loop so starter flags survive: each incoming player
            // inherits IsStarter from the existing player with the same Id, and new players start
            // as non-starters.
            var existingStarters = _players.Where(x => x.IsStarter).ToArray();

            foreach (var source in players)
            {
                var existingItem = _players.FirstOrDefault(p => p.Id == source.Id);

                source.IsStarter = existingStarters.FirstOrDefault(x => x.Id == source.Id)?.IsStarter ?? false;

                // New ids are appended; known ids are updated in place via UpdateFrom. Players
                // absent from the input stay, with their active-id membership unchanged.
                if (existingItem == null)
                    _players.Add(source);
                else
                    existingItem.UpdateFrom(source);

                if (source.IsActive)
                    _activePlayers.Add(source.Id.LiveStatsId);
                else if (!source.IsActive && _activePlayers.Contains(source.Id.LiveStatsId))
                    _activePlayers.Remove(source.Id.LiveStatsId);
            }
        }

        /// <summary>
        /// Incoming members with an unknown LiveStatsId are appended, known ones get their editable
        /// fields copied, and members missing from the input stay unchanged. A null argument fails
        /// at ToArray.
        /// </summary>
        public void SetTeamMembers(IEnumerable<TeamMember> items)
        {
            var fixtureTeamMembers = items.ToArray();

            var newFixtureTeamMembers = fixtureTeamMembers.Where(x => _members.All(m => m.Id.LiveStatsId != x.Id.LiveStatsId)).ToArray();

            foreach (var existingMember in _members)
            {
                var newMember = fixtureTeamMembers.FirstOrDefault(x => x.Id == existingMember.Id);

                if (newMember != null)
                {
                    existingMember.Name = newMember.Name;
                    existingMember.Surname = newMember.Surname;
                    existingMember.InternationalName = newMember.InternationalName;
                    existingMember.InternationalSurname = newMember.InternationalSurname;
                    existingMember.License = newMember.License;
                    existingMember.Nickname = newMember.Nickname;
                    existingMember.NamePronunciation = newMember.NamePronunciation;
                    existingMember.NationalityCodeIoc = newMember.NationalityCodeIoc;
                    existingMember.TvName = newMember.TvName;
                    // IsDeleted is copied too, so a later call can mark a member deleted or
                    // restore it; MemberType has no setter and keeps its first value.
                    existingMember.IsDeleted = newMember.IsDeleted;
                }
            }

            foreach (var fixtureTeamMember in newFixtureTeamMembers)
            {
                _members.Add(fixtureTeamMember);
            }
        }

        #endregion Game fixture configuration

        #region Substitution

        /// <summary>
        /// Checks if the player is active and player belongs to the team
        /// </summary>
        /// <param name="playerId">The player id in LiveStats</param>
        public void CheckPlayerIsActive(long playerId)
        {
            // Relies on the active-id set, so an unknown id and an inactive player give the same
            // error.
            if (_activePlayers.Contains(playerId))
                return;

            throw ErrorCode.PlayerIsNotActiveOrDoesNotBelongToTheTeam
                .Exception(string.Format(Properties.Resources.PlayerIsNotActiveOrDoesNotBelongToTheTeam, GetPlayerDisplayNumber(playerId), Id));
        }

        /// <summary>
        /// Checks if the team member belongs to the team and is not deleted
        /// </summary>
        /// <param name="teamMemberId">The team member id in LiveStats</param>
        public void CheckTeamMemberIsActive(long teamMemberId)
        {
            var teamMember = _members.FirstOrDefault(x => x.Id == teamMemberId);
            // An unknown id fails with PersonNotFound before the deleted check.
            if (teamMember is null)
            {
                throw ErrorCode.PersonNotFound.Exception(Properties.Resources.PersonNotFound);
            }

            if (!teamMember.IsDeleted)
                return;

            throw ErrorCode.TeamMemberIsNotActiveOrDoesNotBelongToTheTeam
                .Exception(string.Format(Properties.Resources.TeamMemberIsNotActiveOrDoesNotBelongToTheTeam, teamMember.Name + " " + teamMember.Surname, Id));
        }

        public void EnsureStartingFivesOnCount()
        {
            // Checks the assigned PlayersOnCourt set, not the IsStarter flags.
            if (MaxPlayersOnCourtPerTeam != PlayersOnCourt.Count)
                ErrorCode.CannotStartGameWhenTeamStartingFiveNotReady.Throw(string.Format(Properties.Resources.CannotStartGameWhenTeamStartingFiveNotReady, Id));
        }

        public void ValidateStartingFive(Core.ReadOnlySet<long> startingFive)
        {
            // Size is checked before membership, so a four-player set reports the size error
            // first.
            if (startingFive.Count != MaxPlayersOnCourtPerTeam)
                ErrorCode.InvalidStartingFiveSize.Throw(string.Format(Properties.Resources.InvalidStartingFiveSize, Id));

            foreach (var player in startingFive)
                CheckPlayerIsActive(player);
        }

        public void ValidateSubstitutionPlayersOnCourt(IEnumerable<long> playersIdsToBeOnCourt)
        {
            // Reads IsActive from Players rather than the active-id set; an empty input passes,
            // and the first inactive or unknown id fails without a message.
            var activePlayers = Players.Where(p => p.IsActive).Select(p => p.Id.LiveStatsId).ToArray();

            foreach (var playerId in playersIdsToBeOnCourt)
            {
                if (!activePlayers.Contains(playerId))
                    throw ErrorCode.PlayerIsNotActiveOrDoesNotBelongToTheTeam.Exception();
            }
        }

        private void SetStarters(ICollection<long> starters)
        {
            foreach (var player in Players)
            {
                player.IsStarter = starters.Contains(player.Id.LiveStatsId);
            }
        }

        /// <summary>
        /// With no player or a blank shirt number it falls back to the id, e.g. player 1234 shows
        /// as "#1234".
        /// </summary>
        private string GetPlayerDisplayNumber(long playerId)
        {
            var player = _players.FirstOrDefault(x => x.Id == playerId);
            var displayNumber = player?.ShirtNumber;

            if (string.IsNullOrWhiteSpace(displayNumber))
            {
                displayNumber = "#" + playerId;
            }

            return displayNumber;
        }

        #endregion Substitution
    }
}
