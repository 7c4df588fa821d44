/*
 * Carries the "setup" message: foul counts and limits plus nested period and timeout settings. The
 * constructor zeroes each foul count and creates empty Periods and Timeouts objects, so both are
 * non-null on a new instance. Clone copies the message and gives the copy its own Periods and
 * Timeouts through their Clone methods.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(SetupMessagePeriods))]
    [KnownType(typeof(SetupMessageTimeouts))]
    [MessageType("setup")]
    public class SetupMessage : MessageBase
    {
        [DataMember(Name = "foulsPersonal")]
        public int FoulsPersonal { get; set; }

        [DataMember(Name = "foulsTechnical")]
        public int FoulsTechnical { get; set; }

        [DataMember(Name = "foulsBeforeBonus")]
        public int FoulsBeforeBonus { get; set; }

        [DataMember(Name = "maxFoulsPersonal")]
        public int MaxFoulsPersonal { get; set; }

        [DataMember(Name = "maxFoulsTechnical")]
        public int MaxFoulsTechnical { get; set; }

        [DataMember(Name = "periods")]
        public SetupMessagePeriods Periods { get; set; }

        [DataMember(Name = "timeouts")]
        public SetupMessageTimeouts Timeouts { get; set; }

        public SetupMessage()
        {
            FoulsPersonal = 0;
            FoulsTechnical = 0;
            FoulsBeforeBonus = 0;
            MaxFoulsPersonal = 0;
            MaxFoulsTechnical = 0;
            Periods = new SetupMessagePeriods();
            Timeouts = new SetupMessageTimeouts();
        }

        public SetupMessage Clone()
        {
            var clone = (SetupMessage)MemberwiseClone();
            // The null-conditional calls carry a null Periods or Timeouts over as null instead of
            // throwing, for instance after a caller has set either one to null.
            clone.Periods = Periods?.Clone();
            clone.Timeouts = Timeouts?.Clone();
            return clone;
        }
    }
}
