using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

/// <summary>
/// An action used to mark the ending of a match. Signatures of captains need to be entered.
/// </summary>
public class EndMatchAction : GameAction
{
    public override ActionType Type => ActionType.EndMatch;

    [DataMember(Name = "matchEndTime")]
    public DateTime MatchEndTime { get; set; }

    /// <summary>
    /// Null until the match end is confirmed. MatchEndTime holds the moment play ended.
    /// </summary>
    [DataMember(Name = "matchConfirmEndTime")]
    public DateTime? MatchConfirmEndTime { get; set; }

    /// <summary>
    /// Signatures of the team captains as part of ending the match. This is expected to be present in only one such action,
    /// namely the final one in the game-log for the sake of completeness.
    /// </summary>
    [DataMember(Name="signatures")]
    public List<Signature> Signatures { get; set; }

    /// <summary>
    /// The arguments come as (id, time, set) here, not in the base order. Signatures stays null
    /// until it is entered.
    /// </summary>
    public EndMatchAction(Guid id, DateTime time, int gamesetNumber) : base(id, gamesetNumber, time)
    {
    }
}
