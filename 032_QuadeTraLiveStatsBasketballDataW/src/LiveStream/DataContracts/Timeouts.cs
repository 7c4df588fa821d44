/*
 * Holds timeout allowances per half, per period and for extra time, plus the counting style, in a
 * serializable form used by the setup message.
 */
namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

using System.Runtime.Serialization;

[DataContract]
public class Timeouts
{
    /// <summary>
    /// A zero allowance here and in the fields below is left out of the output.
    /// </summary>
    [DataMember(EmitDefaultValue = false, Name = "extratime")]
    public int ExtraTime { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "half1")]
    public int Half1 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "half2")]
    public int Half2 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "period1")]
    public int Period1 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "period2")]
    public int Period2 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "period3")]
    public int Period3 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "period4")]
    public int Period4 { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "style")]
    public TimeoutCountingStyle Style { get; set; }

    /// <summary>
    /// A shallow copy is enough for the int counts; SetupMessage.Clone calls this so a copied setup
    /// gets its own Timeouts.
    /// </summary>
    internal Timeouts Clone()
    {
        return (Timeouts)MemberwiseClone();
    }
}
