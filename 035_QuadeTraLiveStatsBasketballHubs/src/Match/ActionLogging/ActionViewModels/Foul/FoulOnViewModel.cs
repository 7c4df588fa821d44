/*
 * Records the player fouled by a foul action: the constructor takes the foul's time and location,
 * assigns the opposing team, and keeps the foul's id internally without serializing it.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;

[DataContract]
public class FoulOnViewModel : ActionViewModel
{
    public FoulOnViewModel() { }

    internal int FoulId { get; private set; }

    public FoulOnViewModel(int foulOnId, FoulViewModel foul, PlayerViewModel player) : base(foulOnId, foul.InGameTime.Copy())
    {
        Guard.ArgumentNotNull(foul, nameof(foul));

        CopyCommonAttributes(foul, isTeamOpposite: true);
        Player = player;

        FoulId = foul.Id;
    }
}
