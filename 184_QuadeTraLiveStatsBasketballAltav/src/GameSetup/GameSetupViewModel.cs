/*
 * Data contract describing one game for the setup screen: its identity, description, status, start
 * time, the setup of both teams, the authorised statisticians and the venue system that received
 * the game settings. Members marked IsRequired must be present when deserialized.
 * GameSettingsSentToVenues is required yet nullable, so it must be present but may be null.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Games;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.DataContracts.Venues;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    [DataContract]
    public class GameSetupViewModel
    {
        [DataMember(IsRequired = true, Name = "gameId")]
        public string GameId { get; set; }

        [DataMember(IsRequired = true, Name = "description")]
        public string Description { get; set; }

        [DataMember(IsRequired = true, Name = "status")]
        public GameStatusDto GameStatus { get; set; }

        /// <summary>
        /// Optional and nullable, so it may be absent from the data or null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "uiMode")]
        public GameUiModeDto? UIMode { get; set; }

        [DataMember(IsRequired = true, Name = "startDateTimeUtc")]
        public long StartDateTimeUtc { get; set; }

        [DataMember(IsRequired = true, Name = "homeTeamSetup")]
        public TeamSetupViewModel HomeTeamSetup { get; set; }

        [DataMember(IsRequired = true, Name = "awayTeamSetup")]
        public TeamSetupViewModel AwayTeamSetup { get; set; }

        [DataMember(IsRequired = true, Name = "statisticiansInfo")]
        public StatisticiansInfoViewModel StatisticiansInfo { get; set; }

        [DataMember(IsRequired = true, Name = "gameSettingsSentToVenues")]
        public VenueSystemType? GameSettingsSentToVenues { get; set; }

        [DataMember(IsRequired = false, Name = "transferType")]
        public GameTransferTypeDto? TransferType { get; set; }

        /// <summary>
        /// The property initializer makes this true for instances created in code.
        /// </summary>
        [DataMember(IsRequired = false, Name = "shouldWaitForTableStatistician")]
        public bool ShouldWaitForTableStatistician { get; set; } = true;
    }
}
