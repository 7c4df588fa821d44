/*
 * A period number with an overtime flag. The constructor accepts any integer, including zero or
 * negative values, without checks.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public class Period
    {
        [DataMember(IsRequired = true, Name = "number")]
        public int Number { get; }
        
        [DataMember(IsRequired = true, Name = "isOvertime")]
        public bool IsOvertime { get; }

        public Period(int number, bool isOvertime)
        {
            Number = number;
            IsOvertime = isOvertime;
        }
    }
}
