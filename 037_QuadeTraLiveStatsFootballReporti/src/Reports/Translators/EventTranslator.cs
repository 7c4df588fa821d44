/*
 * Maps domain event data into report model types: game time, phase, game rules, pitch location and
 * playing position. For a null input, each nullable translator returns null. Playing position is
 * the exception: it returns a position with PlayingRole.None and an empty abbreviation. The
 * game-time translator reuses the phase translator for its nested phase. Known playing positions
 * are mapped by a switch to a broad role plus an abbreviation from the Resources strings, and any
 * other value throws.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations;
using PlayingPosition = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations.PlayingPosition;
using GameTime = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameTime;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Translators
{
    public static class EventTranslator
    {
        /// <summary>
        /// A null DTO gives null; otherwise the phase goes through Translate(Phase?), so a non-null
        /// time with a null phase keeps a null Phase.
        /// </summary>
        public static GameTime? Translate(Domain.Events.GameTime? dto)
        {
            if (dto != null)
            {
                return new GameTime
                {
                    Phase = Translate(dto.Phase),
                    Time = dto.Time,
                };
            }

            return null;
        }

        /// <summary>
        /// The aggregator Phase is built from the number and the type alone; no other field of the
        /// DTO is carried over.
        /// </summary>
        public static Aggregators.Phase? Translate(Phase? dto)
        {
            if (dto != null)
            {
                return new Aggregators.Phase(dto.Number, dto.Type);
            }

            return null;
        }
        /// <summary>
        /// Copies the rules field by field, with the source's WarmUpTime mapping to WarmupTime; a
        /// field added to either Rules type is not copied until a line is added here.
        /// </summary>
        public static Models.GameSetup.Rules? Translate(Domain.Events.Setup.Models.Rules? dto)
        {
            if (dto != null)
            {
                return new Models.GameSetup.Rules
                {
                    CanGameGoToExtraTime = dto.CanGameGoToExtraTime,
                    CanUsePenaltyShootOuts = dto.CanUsePenaltyShootOuts,
                    EfficiencyFormula = dto.EfficiencyFormula,
                    ExtraTimeHalfLength = dto.ExtraTimeHalfLength,
                    HalfLength = dto.HalfLength,
                    HalfTimeBreakLength = dto.HalfTimeBreakLength,
                    NumberOfHalves = dto.NumberOfHalves,
                    NumberOfPlayersOnField = dto.NumberOfPlayersOnField,
                    SinBinTime = dto.SinBinTime,
                    WarmupTime = dto.WarmUpTime,
                };
            }

            return null;
        }

        /// <summary>
        /// The coordinates are copied unchanged into the report's PitchLocation.
        /// </summary>
        public static PitchLocation? Translate(Location? dto)
        {
            if (dto != null)
            {
                return new PitchLocation(dto.X, dto.Y);
            }
            return null;
        }

        /// <summary>
        /// The domain position is a nullable enum. A missing value becomes (PlayingRole.None,
        /// string.Empty) rather than null, so callers always receive a position object.
        /// </summary>
        public static PlayingPosition Translate(Domain.Events.Setup.Models.PlayingPosition? source)
        {
            // source.Value is the plain enum, so overload resolution picks the private
            // non-nullable Translate below.
            if (source.HasValue)
                return Translate(source.Value);
            return new(PlayingRole.None, string.Empty);
        }
        
        /// <summary>
        /// Strikers, wingers, left and right forwards and Forward map to Forward; the attacking,
        /// defensive, left, right and centre midfield values and Midfielder map to Midfielder; full
        /// backs, wing-backs, CenterBack and Defender map to Defender; GoalKeeper maps to
        /// GoalKeeper. For example, RightWingBack gives (Defender, the RightWingBack abbreviation).
        /// </summary>
        private static PlayingPosition Translate(Domain.Events.Setup.Models.PlayingPosition source)
        {
            // Any enum value not listed here, including one added to the domain enum later,
            // reaches the discard arm and throws ArgumentOutOfRangeException.
            return source switch
            {
                Domain.Events.Setup.Models.PlayingPosition.Striker
                    => new(PlayingRole.Forward, Resources.PlayingPosition_Abbreviation_Striker),
                Domain.Events.Setup.Models.PlayingPosition.LeftWinger
                    => new(PlayingRole.Forward, Resources.PlayingPosition_Abbreviation_LeftWinger),
                Domain.Events.Setup.Models.PlayingPosition.RightWinger
                    => new(PlayingRole.Forward, Resources.PlayingPosition_Abbreviation_RightWinger),
                Domain.Events.Setup.Models.PlayingPosition.LeftForward
                    => new(PlayingRole.Forward, Resources.PlayingPosition_Abbreviation_LeftForward),
                Domain.Events.Setup.Models.PlayingPosition.RightForward
                    => new(PlayingRole.Forward, Resources.PlayingPosition_Abbreviation_RightForward),
                Domain.Events.Setup.Models.PlayingPosition.CenterAttackingMidfield
                    => new(PlayingRole.Midfielder, Resources.PlayingPosition_Abbreviation_CenterAttackingMidfield),
                Domain.Events.Setup.Models.PlayingPosition.CenterDefensiveMidfield => new(PlayingRole.Midfielder,
                    Resources.PlayingPosition_Abbreviation_CenterDefensiveMidfield),
                Domain.Events.Setup.Models.PlayingPosition.LeftMidfield
                    => new(PlayingRole.Midfielder, Resources.PlayingPosition_Abbreviation_LeftMidfield),
                Domain.Events.Setup.Models.PlayingPosition.RightMidfield
                    => new(PlayingRole.Midfielder, Resources.PlayingPosition_Abbreviation_RightMidfield),
                Domain.Events.Setup.Models.PlayingPosition.CenterMidfield
                    => new(PlayingRole.Midfielder, Resources.PlayingPosition_Abbreviation_CenterMidfield),
                Domain.Events.Setup.Models.PlayingPosition.LeftBack
                    => new(PlayingRole.Defender, Resources.PlayingPosition_Abbreviation_LeftBack),
                Domain.Events.Setup.Models.PlayingPosition.RightBack
                    => new(PlayingRole.Defender, Resources.PlayingPosition_Abbreviation_RightBack),
                Domain.Events.Setup.Models.PlayingPosition.RightWingBack => new(PlayingRole.Defender,
                    Resources.PlayingPosition_Abbreviation_RightWingBack),
                Domain.Events.Setup.Models.PlayingPosition.LeftWingBack
                    => new(PlayingRole.Defender, Resources.PlayingPosition_Abbreviation_LeftWingBack),
                Domain.Events.Setup.Models.PlayingPosition.CenterBack
                    => new(PlayingRole.Defender, Resources.PlayingPosition_Abbreviation_CenterBack),
                Domain.Events.Setup.Models.PlayingPosition.GoalKeeper
                    => new(PlayingRole.GoalKeeper, Resources.PlayingPosition_Abbreviation_GoalKeeper),
                Domain.Events.Setup.Models.PlayingPosition.Forward
                    => new(PlayingRole.Forward, Resources.PlayingPosition_Abbreviation_Forward),
                Domain.Events.Setup.Models.PlayingPosition.Defender
                    => new(PlayingRole.Defender, Resources.PlayingPosition_Abbreviation_Defender),
                Domain.Events.Setup.Models.PlayingPosition.Midfielder
                    => new(PlayingRole.Midfielder, Resources.PlayingPosition_Abbreviation_Midfielder),
                _ => throw new ArgumentOutOfRangeException(nameof(source), source, null)
            };
        }
    }
}
