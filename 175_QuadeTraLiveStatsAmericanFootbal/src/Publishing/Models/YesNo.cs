/*
 * Y/N flag for XML; No is the zero value, matching the DefaultValue attribute.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models
{
    [DefaultValue(YesNo.No)]
	public enum YesNo
	{
        [XmlEnum("N")]
		No,

        [XmlEnum("Y")]
		Yes
	}
}
