/*
 * Logs a recovery interruption for one player, with its confirmation, outcome and reason, and
 * reports that player as needing to be on court.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

public class RecoveryInterruptionAction : MedicalAssistanceAction, IPlayerGameAction
{
    [DataMember(Name = "player")]
    public TeamPlayer Player { get; set; }

    [DataMember(Name = "isPlayerConfirmed")]
    public bool IsPlayerConfirmed { get; set; }

    [DataMember(Name = "outcome")]
    public RecoveryInterruptionOutcome? Outcome { get; set; }

    [DataMember(Name = "reason")]
    public RecoveryInterruptionReason? Reason { get; set; }

    public RecoveryInterruptionAction(Guid id, int gamesetNumber, DateTime time) : base(id, gamesetNumber, time)
    {
    }

    public IEnumerable<ActionPlayer> GetPlayers()
    {
        // Without a chosen player the sequence is empty, so the action sets no player requirement.
        if (Player is not null)
        {
            yield return new(Player.PlayerId, RequiredPlayerStatus.OnCourt);
        }
    }
}
