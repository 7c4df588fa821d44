/*
 * Base for plays; its period number stays on the object but is excluded from the XML.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays
{
    public abstract class XmlPlayBase
    {
        [XmlIgnore]
        public int PeriodSequenceNumber { get; set; }
    }
}
