/*
 * An id and description pair for one configuration choice; the id is nullable, so it may be
 * absent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreConnectConfigurationItem
{
    [DataMember(Name = "id")] public int? Id { get; set; }

    [DataMember(Name = "description")] public string Description { get; set; }
}
