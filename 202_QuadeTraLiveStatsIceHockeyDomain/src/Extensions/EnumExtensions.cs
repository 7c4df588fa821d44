/*
 * Extension methods that read text attributes off enum members and map a few enums to other
 * values. The five As methods share one reflection path: find the member whose name matches the
 * value's ToString, take its first attribute of the requested type, and return that attribute's
 * Value. They return an empty string when the enum is null, when no declared member has that name,
 * or when the attribute is absent. ToGenericPosition folds several positions into Defenseman, and
 * ToInt turns a Lineup into 1 to 4.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions
{
	public static class EnumExtensions
	{
		/// <summary>
		///     Get the enum attribute text from the ReportStringAttribute
		/// </summary>
		public static string AsReportString (this Enum enumeration)
		{
			// A null enumeration short-circuits the whole chain to null. A value that matches no
			// declared name, such as an out-of-range cast integer, gives a ToString that GetMember
			// cannot find, so the method returns empty.
			var type = enumeration?.GetType().GetMember(enumeration.ToString()).FirstOrDefault ();
			if (type == null) {
				return string.Empty;
			}
			// Passing false means inherited attributes are not searched, and only the first match
			// counts.
			var attrib = type.GetCustomAttributes (typeof (ReportStringAttribute), false).FirstOrDefault () as ReportStringAttribute;
			if (attrib == null) {
				return string.Empty;
			}
			return attrib.Value;
		}

		/// <summary>
		///     Get the enum attribute text from the PlayByPlayStringAttribute
		/// </summary>
		public static string AsPlayByPlayString (this Enum enumeration)
		{
			var type = enumeration?.GetType().GetMember(enumeration.ToString()).FirstOrDefault ();
			if (type == null) {
				return string.Empty;
			}
			var attrib = type.GetCustomAttributes (typeof (PlayByPlayStringAttribute), false).FirstOrDefault () as PlayByPlayStringAttribute;
			if (attrib == null) {
				return string.Empty;
			}
			return attrib.Value;
		}

		/// <summary>
		///     Get the enum attribute text from the AbbreviationAttribute
		/// </summary>
		public static string AsAbbreviation (this Enum enumeration)
		{
			var type = enumeration?.GetType().GetMember(enumeration.ToString()).FirstOrDefault ();
			if (type == null) {
				return string.Empty;
			}
			var attrib = type.GetCustomAttributes (typeof (AbbreviationAttribute), false).FirstOrDefault () as AbbreviationAttribute;
			if (attrib == null) {
				return string.Empty;
			}
			return attrib.Value;
		}

		/// <summary>
		///     Get the enum attribute text from the LiveStreamMessageQualifierAttribute
		/// </summary>
		public static string AsLiveStreamQualifier (this Enum enumeration)
		{
			var type = enumeration?.GetType().GetMember(enumeration.ToString()).FirstOrDefault ();
			if (type == null) {
				return string.Empty;
			}
			var attrib = type.GetCustomAttributes (typeof(LiveStreamMessageQualifierAttribute), false).FirstOrDefault () as LiveStreamMessageQualifierAttribute;
			if (attrib == null) {
				return string.Empty;
			}
			return attrib.Value;
		}

        /// <summary>
        ///     Get the enum attribute text from the EnumMemberAttribute
        /// </summary>
        public static string AsEnumMember (this Enum enumeration)
		{
			var type = enumeration?.GetType().GetMember(enumeration.ToString()).FirstOrDefault ();
			if (type == null) {
				return string.Empty;
			}
			// An EnumMember attribute with no explicit Value, as on the shown enums, yields null
			// here rather than an empty string.
			var attrib = type.GetCustomAttributes (typeof (System.Runtime.Serialization.EnumMemberAttribute), false).FirstOrDefault () as System.Runtime.Serialization.EnumMemberAttribute;
			if (attrib == null) {
				return string.Empty;
			}
			return attrib.Value;
		}
		
		/// <summary>
		/// LeftDefense, RightDefense, DefenseAny and AssistantCaptain map to Defenseman; every
		/// other position, Defenseman included, comes back unchanged.
		/// </summary>
		public static PlayerPosition ToGenericPosition (this PlayerPosition position)
		{
			switch (position) {
				case PlayerPosition.LeftDefense:
				case PlayerPosition.RightDefense:
				case PlayerPosition.DefenseAny:
				case PlayerPosition.AssistantCaptain:
					return PlayerPosition.Defenseman;
				default:
					return position;
			}
		}

		/// <summary>
		/// One to Four map to 1 to 4; any other value, such as one cast from an integer, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static int ToInt(this Enums.Lineup lineup)
		{
			switch (lineup)
			{
				case Lineup.One:
					return 1;
				case Lineup.Two:
					return 2;
				case Lineup.Three:
					return 3;
				case Lineup.Four:
					return 4;
				default:
					throw new ArgumentOutOfRangeException(nameof(lineup), lineup, "Invalid lineup value.");
			}
		}
	}
}
