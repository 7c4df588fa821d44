/*
 * Name in two forms, local and international, reused for the names, abbreviations and codes of
 * entities.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class EntityName
    {
        [DataMember(Name = "local")]
        public string Local { get; set; }

        [DataMember(Name ="international")]
        public string International { get; set; }
    }
}
