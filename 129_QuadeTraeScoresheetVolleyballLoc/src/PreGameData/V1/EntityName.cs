/*
 * Holds a local and an international spelling of a name, used by teams, venues and people.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class EntityName
{
    [DataMember(Name = "local")]
    public string Local { get; set; }

    [DataMember(Name = "international")]
    public string International { get; set; }
}
