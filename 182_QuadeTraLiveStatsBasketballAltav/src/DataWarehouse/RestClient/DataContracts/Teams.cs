/*
 * Wraps a team array received under the key teams.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public class Teams
    {
        [DataMember(Name = "teams")]
        public Team[] TeamsCollection { get; set; }
    }
}
