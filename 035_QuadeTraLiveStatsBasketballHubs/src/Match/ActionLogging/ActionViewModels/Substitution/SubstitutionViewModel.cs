/*
 * Records one player entering or leaving the court. IsOut is true only for the Out substitution
 * type, and the team comes from the player, who must be non-null.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;

[DataContract]
public sealed class SubstitutionViewModel : ActionViewModel
{
    [DataMember(IsRequired = true, Name = "isOut")]
    public bool IsOut { get; set; }

    public SubstitutionViewModel(int substitutionId, InGameTimeViewModel inGameTimeViewModel, 
        SubstitutionTypeDto substitutionType, PlayerViewModel player) : base(substitutionId, inGameTimeViewModel)
    {
        IsOut = substitutionType == SubstitutionTypeDto.Out;
        TeamId = player.TeamId;
        Player = player;
    }
}
