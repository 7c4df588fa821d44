/*
 * Records an edit to a medical timeout by carrying the whole edited timeout container, with the
 * user-flag state passed on to ActionEditedEventBase.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;

[DataContract]
public class MedicalTimeoutEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "medicalTimeout")]
    public MedicalTimeoutContainer MedicalTimeout { get; set; }

    public MedicalTimeoutEditedEvent()
    {
    }

    public MedicalTimeoutEditedEvent(MedicalTimeoutContainer medicalTimeout, bool isUserFlagged) : base(isUserFlagged)
    {
        MedicalTimeout = medicalTimeout;
    }
}
