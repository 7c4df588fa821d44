/*
 * Writes a flag as XML N or Y; default is No.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
   public enum YesNo
    {
        [XmlEnum("N")]
        No,

        [XmlEnum("Y")]
        Yes
    }
}
