/*
 * A Person with a required official type. The debugger shows the type unquoted, followed by name
 * and surname.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    [DebuggerDisplay("Type ={OfficialType, nq}, Name={Name} {Surname}")]
    public class Official : Person
    {
        [DataMember(IsRequired = true, Name = "officialType")]
        public OfficialType OfficialType { get; set; }
    }
}
