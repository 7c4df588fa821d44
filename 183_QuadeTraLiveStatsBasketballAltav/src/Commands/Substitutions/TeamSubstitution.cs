/*
 * Holds one team's incoming and outgoing player id arrays for RegisterSubstitutionCommand. Both
 * arrays are optional keys and are stored as given, so either can be null or empty.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
    [DataContract]
    public class TeamSubstitution
    {
        [DataMember(IsRequired = false, Name = "inPlayersIds")]
        public int[] InPlayersIds { get; }

        [DataMember(IsRequired = false, Name = "outPlayersIds")]
        public int[] OutPlayersIds { get; }

        public TeamSubstitution(int[] inPlayersIds, int[] outPlayersIds)
        {
            // The arrays are kept by reference, with no length or overlap checks.
            InPlayersIds = inPlayersIds;
            OutPlayersIds = outPlayersIds;
        }
    }
}
