/*
 * Records injuries and recoveries in the action log. AddInjury and RecoverPlayerFromInjury each
 * take a new game action id and publish an event whose game time has passed through
 * AdjustGameTimeIfInPeriodBreak. AllocateInjuryToPlayer attaches a player to an existing injury. A
 * recovery is refused unless the player's last injury exists, went off the pitch and is not
 * already recovered.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

partial class ActionLogAggregate
{
    internal void AddInjury(GameTime gameTime, TeamId teamId, bool isOffPitch)
    {
        ValidateTeamMustBeSpecified(teamId);

        // The event's game time uses this adjusted value, but ActualTimeUtc below comes from the
        // unadjusted gameTime.
        var adjustedGameTime = AdjustGameTimeIfInPeriodBreak(gameTime);

        var @event = new InjuryAddedEvent
        {
            GameActionId       = GetNextGameActionId(),
            GameTime           = adjustedGameTime.Translate(),
            ActualTimeUtc      = gameTime.ActualTimeUtc,
            TeamId             = teamId,
            IsOffPitch         = isOffPitch
        };

        PublishEvent(@event);
    }

    private void HandleEvent(InjuryAddedEvent @event)
    {
        var injury = new Injury(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId))
        {
            IsOffPitch = @event.IsOffPitch
        };

        AddGameAction(injury);
    }

    internal void AllocateInjuryToPlayer(int injuryId, int playerId)
    {
        var injury = ActionLog.GetGameAction<Injury>(injuryId);
        // Allocating the same player again publishes nothing. Any other id is accepted here with
        // no check against the injury's team.
        if (injury.PlayerId == playerId)
        {
            return;
        }

        var @event = new InjuryAllocatedToPlayerEvent
        {
            GameActionId       = injury.Id,
            PlayerId           = playerId
        };

        PublishEvent(@event);
    }

    private void HandleEvent(InjuryAllocatedToPlayerEvent @event)
    {
        var injury = ActionLog.GetGameAction<Injury>(@event.GameActionId);
        injury.PlayerId = @event.PlayerId;
    }

    internal void RecoverPlayerFromInjury(GameTime gameTime, TeamId teamId, int playerId)
    {
        // The player is looked up first because its playing number, name and surname fill the
        // error messages below.
        var player = RequireTeam(teamId).GetActivePlayer(playerId);

        var adjustedGameTime = AdjustGameTimeIfInPeriodBreak(gameTime);

        // Only the injury returned here is checked. The three checks below run in this order, so
        // an injury that is both on the pitch and recovered reports the on-pitch error.
        var injury = FindLastPlayerInjury(teamId, playerId);

        if (injury is null)
        {
            throw ErrorCodes.Injury.InjuredPlayerNotFound.Exception(string.Format(Resources.Fixture_Injured_player_to_recover_is_not_found,
                                                                                  player.PlayingNumber, player.Name, player.Surname));
        }

        if (!injury.IsOffPitch)
        {
            throw ErrorCodes.Injury.InjuredPlayerHasNotLeftThePitch.Exception(Resources.Fixture_Injured_player_has_not_left_the_pitch);
        }

        if (injury.IsRecovered)
        {
            throw ErrorCodes.Injury.InjuredPlayerAlreadyRecovered.Exception(string.Format(Resources.Fixture_Injured_player_has_already_recovered,
                                                                                          player.PlayingNumber, player.Name, player.Surname));
        }

        // The recovery is its own game action with a new id and points back to the injury through
        // InjuryId. Unlike AddInjury, its ActualTimeUtc comes from the adjusted time.
        var @event = new PlayerRecoveredEvent
        {
            GameActionId       = GetNextGameActionId(),
            ActualTimeUtc      = adjustedGameTime.ActualTimeUtc,
            GameTime           = adjustedGameTime.Translate(),
            InjuryId           = injury.Id
        };

        PublishEvent(@event);
    }
}
