/*
 * VAR risk toggle that carries only the inherited game time and timestamp.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Risks
{
    [DataContract]
    public class ToggleVarRiskCommand : InGameCommandBase
    {
    }
}
