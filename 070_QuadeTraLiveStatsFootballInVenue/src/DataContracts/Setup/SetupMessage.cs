/*
 * Setup message whose only own content is the period configuration, created empty by the
 * constructor.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Setup
{
  [DataContract]
  [MessageType("setup")]
  public class SetupMessage : GameStateMessage
  {
    public SetupMessage()
    {
      Periods = new Periods();
    }

    [DataMember(Name = "periods", EmitDefaultValue = false)]
    public Periods Periods { get; set; }

    public override MessageType MessageType => MessageType.Setup;

    public override GameStateMessage Clone()
    {
      var c = (SetupMessage) base.MemberwiseClone();
      // Periods is cloned so the copy does not share it, and a null Periods stays null.
      c.Periods = Periods?.Clone();
      return c;
    }
  }
}
