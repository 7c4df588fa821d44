/*
 * In-game command that adds no fields beyond InGameCommandBase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

[DataContract]
public class KickOffGameCommand : InGameCommandBase
{
}
