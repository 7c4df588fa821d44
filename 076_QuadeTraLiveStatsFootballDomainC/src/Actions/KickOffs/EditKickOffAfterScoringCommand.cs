using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

/// <summary>
/// Binds EditGameActionCommandBase to KickOffAfterScoringAction and adds no fields of its own.
/// </summary>
[DataContract]
public class EditKickOffAfterScoringCommand : EditGameActionCommandBase<KickOffAfterScoringAction>
{

}
