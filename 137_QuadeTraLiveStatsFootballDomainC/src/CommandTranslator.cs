/*
 * Converts command-side setup and action models into their domain counterparts, with one Translate
 * overload per type, chosen by the argument's static type. Every overload maps null to null.
 * Composite models translate their children through sibling overloads: Player uses Statistics,
 * PlayerFormationLocation uses Location, and TeamFormation maps each player location. Only the
 * Statistician overload starts from an event model, and it defers to EventTranslator.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers
{
    internal static class CommandTranslator
    {
        /// <summary>
        /// Coordinates are copied with no range check; the corner and pitch rules are enforced on
        /// the command type by ActionCommandValidation.
        /// </summary>
        public static Location Translate(Commands.Location value)
        {
            if (value == null)
            {
                return null;
            }

            return new Location(value.X, value.Y);
        }

        /// <summary>
        /// The action id and Order are copied without checking that the referenced action exists.
        /// </summary>
        public static Domain.Actions.GameActionRelativePosition Translate(Commands.Actions.GameActionRelativePosition value)
        {
            if (value == null)
            {
                return null;
            }

            return new Domain.Actions.GameActionRelativePosition(value.GameActionId, value.Order);
        }

        public static Domain.Setup.GameDetails Translate(Commands.Setup.GameDetails value)
        {
            if (value == null)
            { 
                return null;
            }

            // All sixteen values are passed by position, so this order must match the domain
            // constructor's parameters; two swapped values of the same type would still compile.
            return new Domain.Setup.GameDetails(value.Number, value.CompetitionName, value.ScheduledOn, value.Country, value.City, value.Venue, value.Pitch, value.Attendance,
                value.IsNeutralVenue, value.PitchCondition, value.IsConferenceGame, value.MatchId, value.ExternalId, value.WeatherCondition, value.Temperature, value.TemperatureUnit);
        }

        public static Domain.Setup.Official Translate(Commands.Setup.Official value)
        {
            if (value == null)
            { 
                return null;
            }

            // Only Name and Surname are trimmed, and ?. keeps a null name null; e.g. " Lee "
            // becomes "Lee", while InternationalName passes through untouched.
            return new Domain.Setup.Official(value.Id, value.PersonId, value.ExternalId, value.Name?.Trim(), value.Surname?.Trim(), value.InternationalName, value.InternationalSurname, value.NickName, value.NationalityCodeIoc, value.IsActive, value.Type, value.DateOfBirth);
        }

        public static Domain.Setup.Player Translate(Commands.Setup.Player value)
        {
            if (value == null)
            { 
                return null;
            }

            // Names are trimmed as for officials, and a null CompetitionStatistics becomes null
            // domain statistics through the Statistics overload.
            return new Domain.Setup.Player(value.Id, value.PersonId, value.ExternalId, value.Name?.Trim(), value.Surname?.Trim(), value.InternationalName, value.InternationalSurname, value.NickName, value.NationalityCodeIoc,
                value.PlayingNumber, value.Position, value.IsCaptain, value.IsActive, value.IsStarter, Translate(value.CompetitionStatistics),
                value.DateOfBirth);
        }

        public static Domain.Setup.Statistics Translate(Commands.Setup.Statistics value)
        {
            if (value == null)
            { 
                return null;
            }

            return new Domain.Setup.Statistics(value.Goals, value.Wins, value.Losses, value.Draws, value.WinsAsGk, value.DrawsAsGk, value.LossesAsGk);
        }

        public static Domain.Setup.PlayerFormationLocation Translate(Commands.Setup.PlayerFormationLocation value)
        {
            if (value == null)
            {
                return null;
            }

            return new Domain.Setup.PlayerFormationLocation(value.PlayerId, Translate(value.Location), value.Position);
        }

        public static Domain.Setup.Rules Translate(Commands.Setup.Rules value)
        {
            if (value == null)
            { 
                return null;
            }

            return new Domain.Setup.Rules(
                value.NumberOfHalves,
                value.HalfLength,
                value.ExtraTimeHalfLength,
                value.CanGameGoToExtraTime,
                value.CanUsePenaltyShootOuts,
                value.NumberOfPlayersOnField,
                value.NumberOfSubstitutions,
                value.HalfTimeBreakLength,
                value.SinBinTime,
                value.WarmupTime,
                value.EfficiencyFormula,
                value.IsClockRunningDownwards,
                value.IsGoldenGoalEnabled);
        }

        public static Domain.Setup.TeamFormation Translate(Commands.Setup.TeamFormation value)
        {
            if (value == null)
            {
                return null;
            }

            // Select translates lazily, when the sequence is enumerated, and turns a null entry
            // into null; a null PlayerLocations makes Select throw ArgumentNullException.
            return new Domain.Setup.TeamFormation(value.Name, value.PlayerLocations.Select(Translate));
        }

        /// <summary>
        /// Takes an event model rather than a command model and forwards it, so null handling is
        /// whatever EventTranslator does.
        /// </summary>
        public static Domain.Setup.Statistician Translate(Events.Setup.Models.Statistician value)
            => Translators.EventTranslator.Translate(value);
    }
}
