/*
 * Holds two data-contract types used with the action log. RelativePosition names a spot before or
 * after an existing container and drives GameActionsLog's insert and move. ShotMarkerViewModel
 * copies a field goal's shot data into a flat, serializable marker, which GetFieldGoalShotMarkers
 * builds for each shot container in a period.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging
{
    /// <summary>
    /// ContainerId must be the Id of a container already in the log. The default value has Id 0,
    /// which the log never assigns because its ids start at 1.
    /// </summary>
    [DataContract]
    public struct RelativePosition
    {
        [DataMember(IsRequired = true, Name = "containerId")]
        public int ContainerId { get; }

        [DataMember(IsRequired = true, Name = "order")]
        public RelativeOrder Order { get; }

        public RelativePosition(int containerId, RelativeOrder order)
        {
            ContainerId = containerId;
            Order = order;
        }
    }

    [DataContract]
    public class ShotMarkerViewModel
    {
        [DataMember(IsRequired = true, Name = "shotId")]
        public int ShotId { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public DataContracts.TeamIdDto TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "playerShirtNumber")]
        public string PlayerShirtNumber { get; set; }

        [DataMember(IsRequired = true, Name = "wasMade")]
        public bool WasMade { get; set; }

        [DataMember(IsRequired = true, Name = "shotType")]
        public ShotType ShotType { get; set; }

        [DataMember(IsRequired = true, Name = "location")]
        public ActionPositionViewModel Location { get; set; }

        public ShotMarkerViewModel()
        {
            
        }

        /// <summary>
        /// ShotId is the field goal's own Id, not the Id of the container that holds it.
        /// </summary>
        public ShotMarkerViewModel(FieldGoalViewModel shot)
        {
            Guard.ArgumentNotNull(shot, "shot");

            ShotId = shot.Id;
            TeamId = shot.TeamId;
            WasMade = shot.Succeeded;
            ShotType = shot.ShotType;
            Location = shot.FieldLocation;
            // When the shot has no player, PlayerId stays 0 and PlayerShirtNumber stays null.
            var player = shot.Player;
            if (player != null)
            {
                PlayerId = player.Id;
                PlayerShirtNumber = player.ShirtNumber;
            }
        }
    }
}
