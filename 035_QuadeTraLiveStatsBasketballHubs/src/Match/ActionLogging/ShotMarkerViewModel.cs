/*
 * Flattens a field goal into a serializable shot marker, carrying its id, team, outcome, shot type
 * and court location. It also carries the shooter's id and shirt number when the shot's player is
 * a PlayerViewModel. The parameterless constructor leaves every member at its default for
 * deserialization.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging
{
    [DataContract]
    public class ShotMarkerViewModel
    {        
        [DataMember(Name = "shotId", IsRequired = true)]
        public int ShotId { get; set; }

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "playerId", IsRequired = true)]
        public long PlayerId { get; set; }

        [DataMember(Name = "playerShirtNumber", IsRequired = true)]
        public string PlayerShirtNumber { get; set; }

        [DataMember(Name = "wasMade", IsRequired = true)]
        public bool WasMade { get; set; }

        [DataMember(Name = "shotType", IsRequired = true)]
        public ShotType ShotType { get; set; }

        [DataMember(Name = "location", IsRequired =true)]
        public ActionPositionViewModel Location { get; set; }

        /// <summary>
        /// This constructor is added in order to make it possible to serialize this class.
        /// </summary>
        public ShotMarkerViewModel()
        {
        }

        /// <summary>
        /// A null shot is rejected by the guard.
        /// </summary>
        public ShotMarkerViewModel(FieldGoalViewModel shot)
        {
            Guard.ArgumentNotNull(shot, nameof(shot));
            ShotId = shot.Id;
            TeamId = shot.TeamId;
            WasMade = shot.Succeeded;
            ShotType = shot.ShotType;
            Location = shot.FieldLocation;

            // For any other kind of player, PlayerId stays 0 and PlayerShirtNumber stays null,
            // even though both are marked required.
            if (shot.Player is PlayerViewModel player)
            {
                PlayerId = player.Id;
                PlayerShirtNumber = player.ShirtNumber;
            }
        }
    }
}
