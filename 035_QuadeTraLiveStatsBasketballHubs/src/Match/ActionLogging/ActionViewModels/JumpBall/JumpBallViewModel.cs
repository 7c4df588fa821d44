/*
 * Records a jump ball action with its subtype, optionally naming a player. The four-argument
 * constructor chains to the three-argument one and then sets Player; neither constructor sets
 * TeamId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;

[DataContract]
public class JumpBallViewModel : ActionViewModel
{
    [DataMember(IsRequired = true, Name = "subtype")]
    public JumpBallSubtype Subtype { get; set; }

    public JumpBallViewModel() { }

    public JumpBallViewModel(int jumpBallId, InGameTimeViewModel inGameTimeViewModel, JumpBallSubtype jumpBallType) : base(jumpBallId, inGameTimeViewModel)
    {
        Subtype = jumpBallType;
    }

    public JumpBallViewModel(int jumpBallId, InGameTimeViewModel inGameTimeViewModel, JumpBallSubtype jumpBallType, PlayerViewModel player)
        : this(jumpBallId, inGameTimeViewModel, jumpBallType)
    {
        Player = player;
    }
}
