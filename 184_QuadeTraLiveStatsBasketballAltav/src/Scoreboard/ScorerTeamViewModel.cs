/*
 * Sealed team view model that adds no members to TeamViewModel.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    [DataContract]
    public sealed class ScorerTeamViewModel : TeamViewModel
    {
    }
}
