/*
 * Describes a game's setup rules as a serializable message: periods, timeouts, shot clock, foul
 * limits and venue flags. ConstructDefault builds a ready-made two-half configuration, and Clone
 * produces a copy whose nested Periods and Timeouts objects are independent of the original.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts
{
    [DataContract]
    public class SetupMessage : IdMessageBase
    {
        /// <summary>
        /// The type tag is fixed; assignments are discarded so deserialization cannot change it.
        /// </summary>
        public override string Type { get => "setup"; set { } }

        /// <summary>
        /// Marked required, so the DataContract serializer rejects a payload that lacks "periods".
        /// </summary>
        [DataMember(IsRequired = true, Name = "periods")]
        public Periods Periods { get; set; }

        /// <summary>
        /// With EmitDefaultValue off, a zero here and in the other int members below is left out of
        /// the output rather than written as 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "shotClock")]
        public int ShotClockLengthInSeconds { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "maxFoulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "maxFoulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "sinBinTime")]
        public int SinBinTime { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "timeouts")]
        public Timeouts Timeouts { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "customEfficiencyFormula")]
        public string CustomEfficiencyFormula { get; set; }

        /// <summary>
        /// The enum's default value is omitted in the same way as zero ints.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "inConference")]
        public YesNoEnum InConference { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "atNeutralVenue")]
        public YesNoEnum AtNeutralVenue { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "courtType")]
        public CourtType CourtType { get; set; }

        /// <summary>
        /// MemberwiseClone copies the scalars and the formula string; Timeouts and Periods are then
        /// replaced by their own clones so editing the copy leaves the original untouched, and a
        /// null stays null.
        /// </summary>
        public SetupMessage Clone()
        {
            var clone = (SetupMessage) MemberwiseClone();
            clone.Timeouts = Timeouts?.Clone();
            clone.Periods = Periods?.Clone();
            return clone;
        }

        /// <summary>
        /// FoulsPersonal, FoulsTechnical and SinBinTime are not set and stay 0, so they are omitted
        /// when this default is serialized.
        /// </summary>
        public static SetupMessage ConstructDefault() =>
            new SetupMessage()
            {
                Periods = new Periods()
                {
                    HalfTimeBreakLengthInMinutes = 2,
                    PeriodBreakLengthInMinutes = 2,
                    LengthInMinutes = 20,
                    OvertimeLengthInMinutes = 5,
                    Number = 2,
                    IsOvertimeAllowed = true,
                },
                Timeouts = new Timeouts()
                {
                    ExtraTime = 1,
                    Half1 = 2,
                    Half2 = 3,
                    Period1 = 2,
                    Period2 = 2,
                    Period3 = 2,
                    Period4 = 2,
                    Style = TimeoutCountingStyle.Half,
                },
                ShotClockLengthInSeconds = 25,
                FoulsBeforeBonus = 4,
                InConference = YesNoEnum.No,
                AtNeutralVenue = YesNoEnum.No,
            };
    }
}
