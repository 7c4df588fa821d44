/*
 * Adds an insert flag, team, optional player id and foul id to the free-throw suggestion. It has
 * no constructor of its own, so the inherited count and fast-break flag start as 0 and false.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System.Runtime.Serialization;

    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

    [DataContract]
    public class FreeThrowDetailsSuggestionModel : FreeThrowSuggestionModel
    {
        [DataMember(Name = "insert")]
        public bool Insert { get; set; }

        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "foulId")]
        public int FoulId { get; set; }
    }
}
