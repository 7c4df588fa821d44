/*
 * Logs a medical-assistance event with an optional kind; MedicalTimeoutAction and
 * RecoveryInterruptionAction extend it and inherit its MedicalAssistance action type.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

public class MedicalAssistanceAction : GameAction
{
    public override ActionType Type => ActionType.MedicalAssistance;

    [DataMember(Name = "medicalAssistanceType")]
    public MedicalAssistanceType? MedicalAssistanceType { get; set; }

    public MedicalAssistanceAction(Guid id, int gamesetNumber, DateTime time) : base(id, gamesetNumber, time)
    {
    }
}
