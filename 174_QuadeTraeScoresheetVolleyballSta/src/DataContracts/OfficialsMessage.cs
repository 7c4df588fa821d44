/*
 * Carries every official in the match as a stream message of type "officials"; Copy gives a
 * shallow copy.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    [DataContract]
    public class OfficialsMessage : IdMessageBase, IMessage<OfficialsMessage>
    {
        public override string Type => "officials";

        /// <summary>
        /// All officials in the match
        /// </summary>
        [DataMember(Name = "matchOfficials", EmitDefaultValue = false)]
        public Official[] MatchOfficials { get; set; }

        /// <summary>
        /// MemberwiseClone copies the array reference, so the copy and the original share
        /// MatchOfficials and its Official objects.
        /// </summary>
        public OfficialsMessage Copy()
        {
            return (OfficialsMessage)MemberwiseClone();
        }
    }
}
