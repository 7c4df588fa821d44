/*
 * Holds a period number and an overtime flag. Nothing here checks that Number is positive or
 * consistent with IsOvertime.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class Period
{
    [DataMember(Name = "number", IsRequired = true)]
    public int Number { get; set; }

    [DataMember(Name = "isOvertime", IsRequired = true)]
    public bool IsOvertime { get; set; }

    public Period()
    {
    }

    public Period(int number, bool isOvertime)
    {
        Number = number;
        IsOvertime = isOvertime;
    }
}
