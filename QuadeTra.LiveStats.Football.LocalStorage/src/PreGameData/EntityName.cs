/*
 * Holds an entity's name in a local and an international form, both plain strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class EntityName
    {
        [DataMember(Name = "local")] public string Local { get; set; }
        [DataMember(Name = "international")] public string International { get; set; }
    }
}
