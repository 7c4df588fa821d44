/*
 * Records a sanction given to a team in a set, as a game-proceed event. The outcome may be null,
 * and a sanction may point by Guid to another, linked sanction.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionAddedEvent : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "sanctionedTeamId")]
    public TeamId SanctionedTeamId { get; set; }

    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }

    [DataMember(Name = "linkedSanctionId")] 
    public Guid? LinkedSanctionId { get; set; }

    public SanctionAddedEvent()
    {
    }

    /// <summary>
    /// linkedSanctionId is optional and defaults to null, so a call with three arguments records an
    /// unlinked sanction; sanctionOutcome has no default and must be passed, even as null.
    /// </summary>
    public SanctionAddedEvent(int gameset, TeamId sanctionedTeamId, SanctionOutcome? sanctionOutcome, Guid? linkedSanctionId = null)
    {
        GamesetNumber = gameset;
        SanctionedTeamId = sanctionedTeamId;
        SanctionOutcome = sanctionOutcome;
        LinkedSanctionId = linkedSanctionId;
    }

    #region Explicit Interface Implementations
    DateTime IGameProceedEvent.UtcEventTime
    {
        get => base.UtcEventTime;
        set => base.UtcEventTime = value;
    }

    int IGameProceedEvent.SequenceNo
    {
        get => base.SequenceNo;
        set => base.SequenceNo = value;
    }

    EventMetadata IGameProceedEvent.Metadata
    {
        get => base.Metadata;
        set => base.Metadata = value;
    }
    #endregion
}
