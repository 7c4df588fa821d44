/*
 * Describes game metadata for data-contract serialization and copies it from a `Metadata` object.
 * `MetadataDto` gives each property a camelCase member name. `Translator.Translate` builds a new
 * DTO and fills every property from the source.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.Dtos
{
    [DataContract]
    public class MetadataDto
    {
        [DataMember(Name = "statisticianName")]
        public string StatisticianName { get; set; }

        [DataMember(Name = "gameStartTimeUtc")]
        public DateTime? GameStartTimeUtc { get; set; }

        [DataMember(Name = "team1Name")]
        public string Team1Name { get; set; }

        [DataMember(Name = "team2Name")]
        public string Team2Name { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "namesFormat")]
        public NamesFormat NamesFormat { get; set; }

        /// <summary>
        /// A new DTO starts in the pre-game state until a caller or `Translate` assigns another
        /// state.
        /// </summary>
        [DataMember(Name = "matchState")]
        public MatchStateDto MatchState { get; set; } = MatchStateDto.PreGame;
    }

    public static class Translator
    {
        public static MetadataDto Translate(Metadata value)
        {
            // A null source yields a null DTO rather than an empty one.
            if (value == null)
            {
                return null;
            }

            return new()
            {
                MatchState = value.MatchState,
                NamesFormat = value.NamesFormat,
                Team1Name = value.Team1Name,
                Team2Name = value.Team2Name,
                CompetitionName = value.CompetitionName,
                StatisticianName = value.StatisticianName,
                GameStartTimeUtc = value.GameStartTimeUtc
            };
        }
    }
}
