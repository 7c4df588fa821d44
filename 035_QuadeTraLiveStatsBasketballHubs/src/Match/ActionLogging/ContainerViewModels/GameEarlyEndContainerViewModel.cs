/*
 * Marks a game that ended early. It holds no actions, so it is complete from creation and its
 * master action id is 0. It carries the game time and a reason that is serialized as "reason".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public sealed class GameEarlyEndContainerViewModel : ActionContainerViewModel
{
    public override ContainerType Type => ContainerType.EarlyGameEnd;
    public override InGameTimeViewModel GameTime { get; }

    protected override int GetMasterActionId()
    {
        return 0;
    }

    public override bool IsComplete => true;

    [DataMember(IsRequired = false, Name = "reason")]
    public string? Reason { get; set; }
    
    public GameEarlyEndContainerViewModel(InGameTimeViewModel gameTime, string reason)
    {
        GameTime = gameTime;
        Reason = reason;
    }
}
