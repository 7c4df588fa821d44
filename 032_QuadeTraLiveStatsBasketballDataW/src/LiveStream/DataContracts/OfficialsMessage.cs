/*
 * Carries the officiating crew and statisticians for a fixture. The constructor fills every crew
 * role with an empty PersonInfo and the statistician list with an empty list. ClearJudgingCrew
 * sets the five crew roles to null, and EmitDefaultValue false then omits them from the output.
 * Clone deep-copies the crew and the statistician list, so the copy can be edited on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

// ReSharper disable CheckNamespace
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public class OfficialsMessage : IdMessageBase
{
    public override string Type
    {
        get => "officials";
        set { } // needed for compatibility issues - for serialization. Dynamic type inference was not working for single-class deserializing.
    }

    [DataMember(EmitDefaultValue = false, Name = "technicaldelegate")]
    public PersonInfo? TechnicalDelegate { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "commissioner")]
    public PersonInfo? Commissioner { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "referee1")]
    public PersonInfo? Referee1 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "referee2")]
    public PersonInfo? Referee2 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "referee3")]
    public PersonInfo? Referee3 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "statisticians")]
    public IList<Statistician>? Statisticians { get; set; }

    public OfficialsMessage()
    {
        Statisticians = [];
        Referee1 = new PersonInfo();
        Referee2 = new PersonInfo();
        Referee3 = new PersonInfo();
        Commissioner = new PersonInfo();
        TechnicalDelegate = new PersonInfo();
    }

    public OfficialsMessage Clone()
    {
        var clone = (OfficialsMessage) MemberwiseClone();

        // Each crew member is cloned separately so that the copy does not share PersonInfo objects
        // with the original; a null role stays null.
        clone.Referee1 = Referee1?.Clone();
        clone.Referee2 = Referee2?.Clone();
        clone.Referee3 = Referee3?.Clone();
        clone.Commissioner = Commissioner?.Clone();
        clone.TechnicalDelegate = TechnicalDelegate?.Clone();

        // Builds a new list in which each entry is replaced by its own Clone result. Null entries
        // stay null, and a null list gives null.
        clone.Statisticians = Statisticians?.Select(s => s?.Clone()).ToList()!;

        return clone;
    }

    internal void ClearJudgingCrew()
    {
        // Statisticians are left as they are; only the five crew roles are cleared.
        Commissioner = null;
        Referee1 = null;
        Referee2 = null;
        Referee3 = null;
        TechnicalDelegate = null;
    }
}
