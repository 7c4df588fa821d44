/*
 * Carries a free-throw suggestion plus the extra details it serializes: an insert flag, an
 * optional player, the team and the foul id.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

using DataContracts;
using System.Runtime.Serialization;

[DataContract]
public class FreeThrowDetailsSuggestionModel : FreeThrowSuggestionModel
{
    [DataMember(Name = "insert")]
    public bool Insert { get; set; }

    [DataMember(Name = "playerId")]
    public long? PlayerId { get; set; }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "foulId")]
    public int FoulId { get; set; }
}
