using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands;

/// <summary>
/// Base of the volleyball scoresheet commands; the volleyball command handlers take only these.
/// </summary>
[DataContract]
public abstract class VolleyballCommand : Command
{
}
