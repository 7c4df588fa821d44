/*
 * Converts enum values and a license DTO from the storage, game and licensing layers into the
 * types the hubs and data contracts use. Each Translate overload is a pure static function chosen
 * by parameter type; they share no state and need no call order. The enum overloads map each known
 * member to its same-named counterpart and throw ArgumentOutOfRangeException for any other value.
 * The license overload never returns null and tolerates a missing DTO or missing metadata.
 */
using System;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.LocalStorage;
using NamesFormat = QuadeTra.LiveStats.LocalStorage.NamesFormat;
using GameKind = QuadeTra.LiveStats.Hubs.Game.Models.GameKind;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport 
{
    public static class ModelTranslator
    {
        /// <summary>
        /// The parameter type is the LocalStorage NamesFormat brought in by the alias, so the
        /// return type is fully qualified to reach the data-contract enum of the same name.
        /// </summary>
        public static Basketball.DataContracts.NamesFormat Translate(NamesFormat namesFormat)
        {
            switch (namesFormat)
            {
                case NamesFormat.Local:
                    return Basketball.DataContracts.NamesFormat.Local;
                case NamesFormat.International:
                    return Basketball.DataContracts.NamesFormat.International;
            }

            // Reached for any value outside the two cases, such as (NamesFormat)99 cast from an
            // integer; the null message lets the exception use its default text alongside the
            // parameter name and value.
            throw new ArgumentOutOfRangeException("namesFormat", namesFormat, null);
        }

        /// <summary>
        /// The input is the QuadeTra.LiveStats.Models enum, while the bare GameKind return type
        /// resolves through the alias to the hub game model.
        /// </summary>
        public static GameKind Translate(QuadeTra.LiveStats.Models.GameKind gameKind)
        {
            switch (gameKind)
            {
                case QuadeTra.LiveStats.Models.GameKind.Manual:
                    return GameKind.Manual;
                
                case QuadeTra.LiveStats.Models.GameKind.Remote:
                    return GameKind.Remote;
            }
            
            throw new ArgumentOutOfRangeException("gameKind", gameKind, null);
        }
        
        /// <summary>
        /// Unlike the other two enum overloads, the throw sits in a default arm, but the effect is
        /// the same: any League other than the two listed raises ArgumentOutOfRangeException.
        /// </summary>
        public static ApplicationType Translate(League league)
        {
            switch(league)
            {
                case League.Fiba: return ApplicationType.Fiba;
                case League.Altavan: return ApplicationType.Altavan;
                default: throw new ArgumentOutOfRangeException(nameof(league), league, null);
            }
        }

        /// <summary>
        /// A null DTO yields an empty LicenseDetailedInfo with default property values rather than
        /// null, so callers can read it without a null check.
        /// </summary>
        public static LicenseDetailedInfo Translate(LicenseOptionsDto optionsDto)
        {
            var info = new LicenseDetailedInfo();
            if (optionsDto == null)
            {
                return info;
            }

            // With null Metadata, Name and Key stay null and IsPersonal becomes false through the
            // ?? fallback.
            info.Name = optionsDto.Metadata?.LicenseName;
            info.Key = optionsDto.Metadata?.LicenseKey;
            info.IsPersonal = optionsDto.Metadata?.IsPersonalLicense ?? false;
            // Flags are copied one-to-one by name, except AllowEditPlayerExtendedInfo, which takes
            // its value from AllowEditingPlayerDetails.
            info.LicenseOptions = new LicenseOptions
            {
                AllowChangeRulesets = optionsDto.AllowChangeRulesets,
                TurnoverLocationRequired = optionsDto.TurnoverLocationRequired,
                FoulLocationRequired = optionsDto.FoulLocationRequired,
                ApplyAutoTeamReboundsForFreeThrows = optionsDto.ApplyAutoTeamReboundsForFreeThrows,
                ApplyAutoDeadReboundsForFreeThrows = optionsDto.ApplyAutoDeadReboundsForFreeThrows,
                IncludeFreeThrowsAsSecondChancePoints = optionsDto.IncludeFreeThrowsAsSecondChancePoints,
                IncludeFreeThrowsAsPointsFromTurnovers = optionsDto.IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsFastBreakPoints = optionsDto.IncludeFreeThrowsAsFastBreakPoints,
                SetBoxScore = optionsDto.SetBoxScore,
                AllowChangeEfficiencyDisplay = optionsDto.AllowChangeEfficiencyDisplay,
                ChangeReportLanguage = optionsDto.ChangeReportLanguage,
                ChangeReportPack = optionsDto.ChangeReportPack,
                NameDisplayInternationalFormat = optionsDto.NameDisplayInternationalFormat,
                Scoreboard = optionsDto.Scoreboard,
                Tvfeed = optionsDto.Tvfeed,
                AllowUnregisteredPlayers = optionsDto.AllowUnregisteredPlayers,
                AllowEditingPlayers = optionsDto.AllowEditingPlayers,
                AllowAddingPlayers = optionsDto.AllowAddingPlayers,
                AllowEditingOfficials = optionsDto.AllowEditingOfficials,
                AllowAddingOfficials = optionsDto.AllowAddingOfficials,
                AllowEditingGameDetails = optionsDto.AllowEditingGameDetails,
                AllowEditPlayerExtendedInfo = optionsDto.AllowEditingPlayerDetails,
                ShowEfficiency = optionsDto.ShowEfficiency,
                AllowInstantMessaging = optionsDto.AllowInstantMessaging
            };
            
            return info;
        }
    }
}
