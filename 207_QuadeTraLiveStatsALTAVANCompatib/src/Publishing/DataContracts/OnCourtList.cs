/*
 * The oncourtlist element, writing one oncourt child per array entry with no further wrapper.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class OnCourtList
    {
        [XmlElement("oncourt")]
        public OnCourt[] OnCourt { get; set; }
    }
}
