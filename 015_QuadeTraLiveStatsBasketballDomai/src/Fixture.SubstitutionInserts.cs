/*
 * Handles basketball substitutions on the fixture's ordered action list and its ordered collection
 * of substitution groups, each group storing the on-court players of both teams after it.
 * InsertSubstitutions works out the lineup in effect at a chosen position, diffs it against the
 * requested lineups and publishes a SubstitutionsInsertedEventDto. The ApplyEvent overloads then
 * change state: they add or insert Substitution actions, place the matching group in timeline
 * order, and refresh Team1/Team2.PlayersOnCourt. A group placed mid-timeline makes later lineups
 * stale, so those paths recompute the current and legacy lineups afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization;

namespace QuadeTra.LiveStats.Basketball.Domain
{

	public sealed partial class Fixture : AggregateRoot<string>
	{
		/// <summary>
		/// Appends the substitutions at the end of the action list without per-substitution lineup
		/// updates, because the event already carries both final lineups; these are written to the
		/// group and to both teams.
		/// </summary>
		private void ApplyEvent([NotNull] SubstitutionsRegisteredEventDto @event)
		{
			var gameTime = @event.GameTime.ToDomain();

			AddPlayerSubstitutions(@event.Team1PlayerSubstitutions, gameTime, GetTeam(TeamIdDto.Team1), @event.SubstitutionGroupId, false);
			AddPlayerSubstitutions(@event.Team2PlayerSubstitutions, gameTime, GetTeam(TeamIdDto.Team2), @event.SubstitutionGroupId, false);

			// A new group is first seeded from the previous lineups, but both teams are
			// overwritten straight after, so only the event's lineups remain.
			var substitutionGroup = GetOrCreateSubstitutionGroup(@event.SubstitutionGroupId, false);
			substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team1, @event.Team1PlayersOnCourt);
			substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team2, @event.Team2PlayersOnCourt);
			Team1.PlayersOnCourt = @event.Team1PlayersOnCourt.ToReadOnlySet();
			Team2.PlayersOnCourt = @event.Team2PlayersOnCourt.ToReadOnlySet();
		}

		/// <summary>
		/// Returns the group with this id, or appends a new one whose lineups are copied from the
		/// last group, or from the starting fives when no group exists yet. Because it always
		/// appends, it fits only groups that belong at the end of the timeline.
		/// </summary>
		private SubstitutionGroup GetOrCreateSubstitutionGroup(Guid id, bool legacy)
		{
			if(_substitutionGroups.TryGetItem(id, out var substitutionGroup))
			{
				return substitutionGroup;
			}

			var lastExisting = _substitutionGroups.LastOrDefault();
			var playersOnCourtTeam1 = lastExisting == null ? Team1.GetStartingFive().ToArray() : lastExisting.Team1PlayersOnCourt;
			var playersOnCourtTeam2 = lastExisting == null ? Team2.GetStartingFive().ToArray() : lastExisting.Team2PlayersOnCourt;
			var newGroup = new SubstitutionGroup(id, legacy);
			newGroup.SetPlayersOnCourt(TeamIdDto.Team1, playersOnCourtTeam1);
			newGroup.SetPlayersOnCourt(TeamIdDto.Team2, playersOnCourtTeam2);
			_substitutionGroups.Add(newGroup);
			return newGroup;
		}

		/// <summary>
		/// With updatePlayersOnCourtEachSub false, the team's lineup is untouched and the caller
		/// must set it afterwards.
		/// </summary>
		private void AddPlayerSubstitutions(IEnumerable<PlayerSubstitutionDto> playerSubstitutions, GameTime gameTime, Team team, Guid groupId, bool updatePlayersOnCourtEachSub)
		{
			foreach(var playerSubstitution in playerSubstitutions)
			{
				var substitution = new Substitution(playerSubstitution.SubstitutionId, groupId, gameTime, team, playerSubstitution.Type, playerSubstitution.PlayerId);
				AddGameAction(substitution);
				if(updatePlayersOnCourtEachSub)
				{
					team.PlayersOnCourt = GetPlayersOnCourtAfterSub(team.PlayersOnCourt, substitution).ToReadOnlySet();
				}
			}
		}
		/// <summary>
		/// Inserts substitutions into the game.
		/// </summary>
		/// <param name="position">The position relative to a game action where the substitutions should be placed.</param>
		/// <param name="insertTime">The time at which the substitutions should be inserted.</param>
		/// <param name="team1PlayerIds">The new players on the court for team 1.</param>
		/// <param name="team2PlayerIds">The new players on the court for team 2.</param>
		internal void InsertSubstitutions(GameActionRelativePosition position, InsertTime insertTime, Guid substitutionGroupId, long[] team1PlayerIds, long[] team2PlayerIds)
		{
			CheckCanInsertOrEditGameActions();

			if(insertTime == null) throw new ArgumentNullException(nameof(insertTime));

			if(GameRuleset.Game.IsGameTimeRequired && insertTime.ClockTime.GameTime == null) throw new ArgumentNullException("insertTime.ClockTime.GameTime");

			if(team1PlayerIds == null) throw new ArgumentNullException(nameof(team1PlayerIds));
			if(team2PlayerIds == null) throw new ArgumentNullException(nameof(team2PlayerIds));

			EnsureUniqueSubstitutionGroupId(substitutionGroupId);

			// A requested lineup must hold between 2 and 5 ids per team; for example 6 ids fails
			// with too many and 1 id fails with too few.
			if(team1PlayerIds.Length > 5 || team2PlayerIds.Length > 5)
			{
				throw ErrorCode.SubstitutionResultsInTooManyPlayersOnCourt.Exception();
			}

			if(team1PlayerIds.Length < 2 || team2PlayerIds.Length < 2)
			{
				throw ErrorCode.SubstitutionResultsInTooFewPlayersOnCourt.Exception();
			}

			var gameAction = GetGameAction(position.GameActionId);

			// For Before, the lineup must be the one in effect before the target, so the search
			// starts at the previous primary action; null means nothing precedes it and the
			// starting fives apply.
			if(position.Order == RelativeOrderDto.Before)
			{
				gameAction = _gameActions.PreviousPrimary(gameAction);
			}

			// The nearest substitution at or before that action identifies the group whose stored
			// lineups are current at the insert point.
			var mostRecentSub = gameAction == null
				? null
				: _gameActions.ReverseEnumerateFrom(gameAction.Id)
					.OfType<Substitution>()
					.FirstOrDefault();

			long[] currentPlayerIdsTeam1 = mostRecentSub != null
				? _substitutionGroups[mostRecentSub.GroupId].Team1PlayersOnCourt
				: Team1.GetStartingFive().ToArray();

			long[] currentPlayerIdsTeam2 = mostRecentSub != null
				? _substitutionGroups[mostRecentSub.GroupId].Team2PlayersOnCourt
				: Team2.GetStartingFive().ToArray();

			// Example: current {1,2,3,4,5} and requested {1,2,3,4,6} give Out 5 and In 6. Out
			// entries are listed before In entries, and each one takes a fresh action number.
			var playersToSubOutTeam1 = currentPlayerIdsTeam1.Except(team1PlayerIds).ToArray();
			var playersToSubInTeam1 = team1PlayerIds.Except(currentPlayerIdsTeam1).ToArray();

			var subsTeam1 = new List<PlayerSubstitutionDto>();
			subsTeam1.AddRange(playersToSubOutTeam1.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.Out, id)));
			subsTeam1.AddRange(playersToSubInTeam1.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.In, id)));

			var playersToSubOutTeam2 = currentPlayerIdsTeam2.Except(team2PlayerIds).ToArray();
			var playersToSubInTeam2 = team2PlayerIds.Except(currentPlayerIdsTeam2).ToArray();

			var subsTeam2 = new List<PlayerSubstitutionDto>();
			subsTeam2.AddRange(playersToSubOutTeam2.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.Out, id)));
			subsTeam2.AddRange(playersToSubInTeam2.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.In, id)));

			// If neither lineup changes, nothing is published and no group is created.
			if(!subsTeam1.Any() && !subsTeam2.Any())
			{
				return;
			}

			// The event carries the full requested lineups as well as the derived In/Out entries,
			// so appliers need not recompute them.
			PublishEvent(new SubstitutionsInsertedEventDto
			{
				Position = position.ToDto(),
				SubstitutionGroupId = substitutionGroupId,
				GameTime = insertTime.GetActionTime(),
				Team1PlayerSubstitutions = subsTeam1.ToArray(),
				Team2PlayerSubstitutions = subsTeam2.ToArray(),
				Team1PlayersOnCourt = team1PlayerIds,
				Team2PlayersOnCourt = team2PlayerIds
			});
		}

		private void EnsureUniqueSubstitutionGroupId(Guid substitutionGroupId)
		{
			// Uniqueness is checked against the GroupId of substitutions already in the action
			// list.
			if(_gameActions.OfType<Substitution>().Any(sub => sub.GroupId == substitutionGroupId))
			{
				throw ErrorCode.SubstitutionGroupWithSpecifiedIdAlreadyExists.Exception(Resources.SubstitutionGroupWithSpecifiedIdAlreadyExists);
			}
		}

		/// <summary>
		/// Applies a single-team, legacy group. With After, the target becomes the next primary
		/// action, and the new substitutions are inserted before it.
		/// </summary>
		private void ApplyEvent([NotNull] SubstitutionGroupInsertedEventDto @event)
		{
			var gameTime = @event.GameTime.ToDomain();
			var team = GetTeam(@event.TeamId);
			var position = @event.Position.ToDomain();
			var target = GetGameAction(position.GameActionId);
			if(position.Order == RelativeOrderDto.After)
			{
				target = _gameActions.NextPrimary(target);
			}

			// Game action inserted at the very end
			if(target == null)
			{
				// At the end, lineups are updated after each substitution, and the group then
				// copies both teams' resulting lineups.
				AddPlayerSubstitutions(@event.PlayerSubstitutions, gameTime, team, @event.SubstitutionGroupId, true);
				var substitutionGroup = GetOrCreateSubstitutionGroup(@event.SubstitutionGroupId, true);
				substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team1, Team1.PlayersOnCourt.ToArray());
				substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team2, Team2.PlayersOnCourt.ToArray());
				return;
			}

			// The lineups looked up for the target action give the inserting team's starting point
			// and the opponent's unchanged lineup.
			var playersOnCourt = GetPlayersOnCourt(target.Id);
			var playersOnCourtForInsertedSub = playersOnCourt[@event.TeamId];
			var opponentPlayersOnCourt = playersOnCourt[@event.TeamId.Opponent()];

			var playersOnCourtIdsAfterInsert = playersOnCourtForInsertedSub.ToArray();

			// Each substitution goes directly before the target, so they keep the event's order,
			// while the running lineup tracks the inserting team's result.
			foreach(var sub in @event.PlayerSubstitutions)
			{
				var substitution = new Substitution(sub.SubstitutionId, @event.SubstitutionGroupId, gameTime, team, sub.Type, sub.PlayerId);
				InsertGameActionBefore(target, substitution);
				playersOnCourtIdsAfterInsert = GetPlayersOnCourtAfterSub(playersOnCourtIdsAfterInsert, substitution);
			}

			// An existing id means this event adds the other team's side to a group already
			// placed, so only its lineups change.
			bool isExistingSubstitutionGroup = _substitutionGroups.Contains(@event.SubstitutionGroupId);
			var substitutionGroupInserted = isExistingSubstitutionGroup
				? _substitutionGroups[@event.SubstitutionGroupId]
				: new SubstitutionGroup(@event.SubstitutionGroupId, true);

			substitutionGroupInserted.SetPlayersOnCourt(@event.TeamId, playersOnCourtIdsAfterInsert);
			substitutionGroupInserted.SetPlayersOnCourt(@event.TeamId.Opponent(), opponentPlayersOnCourt);

			if(isExistingSubstitutionGroup)
			{
				// Need to re-evaluate the players on court after each sub
				SetLatestPlayersOnCourt();
				return;
			}

			// The nearest earlier substitution from a different group decides placement, skipping
			// the first match when inserting Before. The new group follows that substitution's
			// group, or goes first if none is found.
			var referenceSub = _gameActions.ReverseEnumerateFrom(@event.Position.GameActionId).OfType<Substitution>().Skip(@event.Position.Order == RelativeOrderDto.Before ? 1 : 0).FirstOrDefault(s => s.GroupId != @event.SubstitutionGroupId);
			if(referenceSub == null)
			{
				_substitutionGroups.AddFirst(substitutionGroupInserted);
			}
			else
			{
				_substitutionGroups.AddAfter(referenceSub.GroupId, substitutionGroupInserted);
			}

			// Placing a group mid-timeline changes what later legacy groups should hold, so their
			// lineups are recomputed.
			RecalculatePlayersOnCourtForLegacySubGroups();
		}

		private void ApplyEvent([NotNull] SubstitutionsInsertedEventDto @event)
		{
			var gameTime = @event.GameTime.ToDomain();

			// Inserting each substitution before the same target keeps them in the event's order.
			void InsertPlayerSubstitutions(Guid groupId, PlayerSubstitutionDto[] playerSubstitutions, Team team, GameAction targetAction)
			{
				foreach(var sub in playerSubstitutions)
				{
					var substitution = new Substitution(sub.SubstitutionId, groupId, gameTime, team, sub.Type, sub.PlayerId);
					InsertGameActionBefore(targetAction, substitution);
				}
			}

			var position = @event.Position.ToDomain();
			var target = GetGameAction(position.GameActionId);
			if(position.Order == RelativeOrderDto.After)
			{
				target = _gameActions.NextPrimary(target);
			}

			// This non-legacy group takes both lineups directly from the event, so nothing is
			// derived from earlier groups.
			var substitutionGroup = new SubstitutionGroup(@event.SubstitutionGroupId, false);
			substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team1, @event.Team1PlayersOnCourt);
			substitutionGroup.SetPlayersOnCourt(TeamIdDto.Team2, @event.Team2PlayersOnCourt);

			// Game action inserted at the very end
			if(target == null)
			{
				// At the end, the group is simply appended and the team lineups are set from the
				// event.
				AddPlayerSubstitutions(@event.Team1PlayerSubstitutions, gameTime, Team1, @event.SubstitutionGroupId, false);
				AddPlayerSubstitutions(@event.Team2PlayerSubstitutions, gameTime, Team2, @event.SubstitutionGroupId, false);
				_substitutionGroups.Add(substitutionGroup);
				Team1.PlayersOnCourt = @event.Team1PlayersOnCourt.ToReadOnlySet();
				Team2.PlayersOnCourt = @event.Team2PlayersOnCourt.ToReadOnlySet();
				return;
			}

			// The reference substitution is found before the new substitutions are inserted, so
			// they cannot be picked up as their own reference.
			var referenceSub = _gameActions.ReverseEnumerateFrom(@event.Position.GameActionId).OfType<Substitution>().Skip(@event.Position.Order == RelativeOrderDto.Before ? 1 : 0).FirstOrDefault();

			InsertPlayerSubstitutions(@event.SubstitutionGroupId, @event.Team1PlayerSubstitutions, Team1, target);
			InsertPlayerSubstitutions(@event.SubstitutionGroupId, @event.Team2PlayerSubstitutions, Team2, target);

			if(referenceSub == null)
			{
				_substitutionGroups.AddFirst(substitutionGroup);
			}
			else
			{
				_substitutionGroups.AddAfter(referenceSub.GroupId, substitutionGroup);
			}

			// Need to re-evaluate the players on court after each sub
			SetLatestPlayersOnCourt();

			// Legacy groups after the insert point are recomputed, because their stored lineups
			// were derived from earlier groups.
			RecalculatePlayersOnCourtForLegacySubGroups();
		}
	}
}
