/*
 * Logs a medical timeout with its injury substitutions and recovered players, and turns each
 * injury entry into the player statuses that entry requires. Its action type is inherited, so it
 * still reports MedicalAssistance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

public class MedicalTimeoutAction : MedicalAssistanceAction, IPlayerGameAction
{
    [DataMember(Name = "injuries")]
    public List<SubstitutionItem> Injuries { get; set; }
    
    [DataMember(Name = "recoveredPlayers")]
    public List<TeamPlayer> RecoveredPlayers { get; set; }

    [DataMember(Name = "areInjuredPlayersConfirmed")]
    public bool AreInjuredPlayersConfirmed { get; set; }

    [DataMember(Name = "teamOneSubstitutionsMade")]
    public int TeamOneSubstitutionsMade { get; set; }

    [DataMember(Name = "teamTwoSubstitutionsMade")]
    public int TeamTwoSubstitutionsMade { get; set; }

    public MedicalTimeoutAction(Guid id, int gamesetNumber, DateTime time) : base(id, gamesetNumber, time)
    {
        // Both lists start empty, so GetPlayers can iterate Injuries without a null check.
        Injuries = [];
        RecoveredPlayers = [];
    }

    public IEnumerable<ActionPlayer> GetPlayers()
    {
        foreach (SubstitutionItem medicalAssistance in Injuries)
        {
            // With no incoming player, the injured player only has to be on the bench, and the
            // entry yields just that one requirement.
            if (!medicalAssistance.PlayerInId.HasValue)
            {
                yield return new(medicalAssistance.PlayerOutId, RequiredPlayerStatus.OnBench);
                continue;
            }

            // Handles recovery
            if (medicalAssistance.PlayerOutId == medicalAssistance.PlayerInId.Value)
            {
                yield return new(medicalAssistance.PlayerOutId, RequiredPlayerStatus.OnCourt);
            }
            else
            {
                // A real swap yields two requirements; for example, out 7 and in 12 gives 7
                // OnCourt and 12 OnBench.
                yield return new(medicalAssistance.PlayerOutId, RequiredPlayerStatus.OnCourt);
                yield return new(medicalAssistance.PlayerInId.Value, RequiredPlayerStatus.OnBench);
            }
        }
    }
}
