/*
 * Builds the live-stream data contracts for teams, players, team staff and match officials from
 * the game-setup domain objects. Each method copies fields across one to one. A missing
 * StatsEngineId on any person or team becomes 0, and enums are mapped by switch or comparison. The
 * list methods project each element through the matching single-item method with LINQ, so a null
 * list throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataContracts = QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using GameContracts = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Translators
{
    public static class GameSetupTranslator
    {
        /// <summary>
        /// A null StatsEngineId gives TeamId 0. IsHomeCompetitor is true only for
        /// TeamAdvantage.Home; any other advantage gives false.
        /// </summary>
        public static DataContracts.TeamDetail TranslateTeamDetails(GameContracts.TeamDetails source)
        {
            return new DataContracts.TeamDetail
            {
                TeamName = source.Name,
                TeamId = (int)(source.Id.StatsEngineId ?? 0),
                TeamNickname = source.ShortName,
                TeamCode = source.ShortCode,
                IsExhibition = source.IsExhibitionGame,
                IsHomeCompetitor = source.TeamAdvantage == GameContracts.TeamAdvantage.Home
            };
        }

        /// <summary>
        /// Wraps the two counts with no checks, so negative or zero values pass through as they
        /// are.
        /// </summary>
        public static DataContracts.TeamStatistics TranslateTeamStatistics(int wins, int losses)
        {
            return new DataContracts.TeamStatistics
            {
                Wins = wins,
                Losses = losses
            };
        }

        public static DataContracts.Player[] TranslateTeamPlayers(GameContracts.Player[] source)
        {
            return source.Select(TranslateTeamPlayer).ToArray();
        }

        /// <summary>
        /// ShirtNumber is the uniform number as text, for example 7 becomes "7". IsOnCourt and
        /// IsStarter both come from Active. Height is fixed at 0 and PlayingPosition at Universal.
        /// </summary>
        private static DataContracts.Player TranslateTeamPlayer(GameContracts.Player source)
        {
            return new DataContracts.Player
            {
                PersonId = (int?)source.Id.StatsEngineId ?? 0,
                Pno = source.Pno,
                FirstName = source.FirstName,
                FamilyName = source.LastName,
                Height = 0,
                ShirtNumber = source.UniformNumber.ToString(),
                IsCaptain = source.Captain,
                IsOnCourt = source.Active,
                IsStarter = source.Active,
                PlayingPosition = DataContracts.PlayingPosition.Universal
            };
        }

        /// <summary>
        /// One staff member with a type other than Coach makes TranslateTeamOfficialType throw, and
        /// then no array is returned for the whole list.
        /// </summary>
        public static DataContracts.TeamOfficial[] TranslateTeamOfficials(List<GameContracts.Staff> source)
        {
            return source.Select(TranslateTeamOfficial).ToArray();
        }

        internal static DataContracts.TeamOfficial TranslateTeamOfficial(GameContracts.Staff source)
        {
            return new DataContracts.TeamOfficial
            {
                PersonId = (int?)source.Id.StatsEngineId ?? 0,
                FirstName = source.FirstName,
                FamilyName = source.LastName,
                OfficialType = TranslateTeamOfficialType(source.StaffType)
            };
        }

        /// <summary>
        /// Coach is the only staff type with a mapping; every other type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static DataContracts.TeamOfficialType TranslateTeamOfficialType(GameContracts.StaffType staffType)
        {
            if (staffType == GameContracts.StaffType.Coach)
            {
                return DataContracts.TeamOfficialType.Coach;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Nationality is copied only for match officials; the team officials built above get none.
        /// </summary>
        public static DataContracts.Official[] TranslateOfficials(List<GameContracts.Official> officials)
        {
            return officials.Select(official => new DataContracts.Official
            {
                PersonId = (int?)official.Id.StatsEngineId ?? 0,
                FirstName = official.FirstName,
                FamilyName = official.LastName,
                NationalityCode = official.NationalityCode,
                OfficialType = TranslateOfficialType(official.OfficialType)
            }).ToArray();
        }

        /// <summary>
        /// Each listed domain type maps to the contract member of the same name. Any type not
        /// listed falls back to FirstReferee, so an unknown official still produces a value.
        /// </summary>
        private static DataContracts.OfficialType TranslateOfficialType(GameContracts.OfficialType officialType)
        {
            switch (officialType)
            {
                case GameContracts.OfficialType.FirstReferee:
                    return DataContracts.OfficialType.FirstReferee;
                case GameContracts.OfficialType.SecondReferee:
                    return DataContracts.OfficialType.SecondReferee;
                case GameContracts.OfficialType.Scorer:
                    return DataContracts.OfficialType.Scorer;
                case GameContracts.OfficialType.Assistant:
                    return DataContracts.OfficialType.Assistant;
                case GameContracts.OfficialType.Challenge:
                    return DataContracts.OfficialType.Challenge;
                case GameContracts.OfficialType.FirstLineJudge:
                    return DataContracts.OfficialType.FirstLineJudge;
                case GameContracts.OfficialType.SecondLineJudge:
                    return DataContracts.OfficialType.SecondLineJudge;
                case GameContracts.OfficialType.ThirdLineJudge:
                    return DataContracts.OfficialType.ThirdLineJudge;
                case GameContracts.OfficialType.FourthLineJudge:
                    return DataContracts.OfficialType.FourthLineJudge;
                default:
                    return DataContracts.OfficialType.FirstReferee;
            }
        }
    }
}
