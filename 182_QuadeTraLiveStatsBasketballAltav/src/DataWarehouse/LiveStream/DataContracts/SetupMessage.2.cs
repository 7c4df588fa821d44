/*
 * Data contract for the "setup" message holding game rules: periods, shot clock, foul limits,
 * sin-bin time, timeouts and an efficiency formula. Clone gives a copy with its own Periods and
 * Timeouts objects, so editing a clone's nested settings leaves the original unchanged.
 * ConstructDefault returns a fully built rule set with fixed numbers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class SetupMessage: IdMessageBase
    {
        /// <summary>
        /// Required, so a setup message without "periods" fails data contract deserialization.
        /// </summary>
        [DataMember(IsRequired = true, Name="periods")]
        public Periods Periods { get; set; }

        [DataMember(EmitDefaultValue = false, Name="shotClock")]
        public int ShotClockLengthInSeconds { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="maxFoulsPersonal")]
        public int FoulsPersonal { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="maxFoulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(EmitDefaultValue = false, Name="foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "sinBinTime")]
        public int SinBinTime { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "timeouts")]
        public Timeouts Timeouts { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "customEfficiencyFormula")]
        public string CustomEfficiencyFormula { get; set; }
        
        /// <summary>
        /// Fixed at "setup" and marked required. The setter discards assigned values.
        /// </summary>
        [DataMember(IsRequired = true, Name ="type")]
        public override string Type
        {
            get { return "setup"; }
            set { }
        }

        public SetupMessage Clone()
        {
            // MemberwiseClone copies the ints and the formula string but shares the nested
            // objects. Those are then replaced with their own clones, and null stays null.
            var message = (SetupMessage)MemberwiseClone();
            
            message.Timeouts = Timeouts?.Clone();
            message.Periods = Periods?.Clone();
            
            return message;
        }
        
        /// <summary>
        /// Defaults: Number 2, LengthInMinutes 20, overtime allowed at 5 minutes, 2-minute period
        /// and half-time breaks, 25-second shot clock and FoulsBeforeBonus 4.
        /// </summary>
        public static SetupMessage ConstructDefault()
        {
            // Timeouts default to Half1 2, Half2 3, Extratime 1, Period1 to Period4 2 each, with
            // Period style. Foul maxima, SinBinTime and the formula stay 0 or null, so they are
            // omitted on serialization.
            return new SetupMessage
            {
                Periods = new Periods
                {
                    HalfTimeBreakLengthInMinutes = 2,
                    PeriodBreakLengthInMinutes = 2,
                    LengthInMinutes = 20,
                    OvertimeLengthInMinutes = 5,
                    Number = 2,
                    IsOvertimeAllowed = true
                },
                Timeouts = new Timeouts
                {
                    Extratime = 1,
                    Half1 = 2,
                    Half2 = 3,
                    Period1 = 2,
                    Period2 = 2,
                    Period3 = 2,
                    Period4 = 2,
                    Style = TimeoutCountingStyle.Period
                },
                ShotClockLengthInSeconds = 25,
                FoulsBeforeBonus = 4
            };
        }
    }
}
