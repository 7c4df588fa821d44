/*
 * View model for an assist recorded against a shot, built from that shot's shared attributes.
 */
using Newtonsoft.Json;
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Assist
{
    [DataContract]
    public class AssistViewModel : ActionViewModel
    {
        internal int ShotId { get; }

        public AssistViewModel() { }

        public AssistViewModel(int id, ActionViewModel shot, PlayerViewModel player) : base(id)
        {
            Guard.ArgumentNotNull(shot, nameof(shot));

            // ShotId keeps the link back to the shot this assist belongs to; shot must not be
            // null.
            CopyCommonAttributes(shot, false);
            Player = player;
            ShotId = shot.Id;
        }
    }
}
