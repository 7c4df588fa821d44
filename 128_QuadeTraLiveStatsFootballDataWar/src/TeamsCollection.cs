/*
 * Wraps the team array, so the JSON nests the teams inside a second teams key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class TeamsCollection
    {
        [DataMember(Name = "teams")]
        public Team[] Teams { get; set; }
    }
}
