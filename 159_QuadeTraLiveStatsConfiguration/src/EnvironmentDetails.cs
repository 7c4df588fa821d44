/*
 * Describes which environment a directory holds and when it was last used. ShortCode maps each
 * EnvironmentType to a three-letter code, and any value outside the enum throws
 * ArgumentOutOfRangeException when ShortCode is read.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Configuration
{
	[DataContract]
	public enum EnvironmentType
	{
		[EnumMember]
		Production,
		[EnumMember]
		Uat,
		[EnumMember]
		Test
	}

	public class EnvironmentDetails
	{
		public EnvironmentType Type { get; }
		public string ShortCode => GetShortCode();
		public DateTime LastAccessedDate { get; set; }

		public EnvironmentDetails(EnvironmentType type, DateTime lastAccessedDate)
		{
			Type = type;
			LastAccessedDate = lastAccessedDate;
		}

		private string GetShortCode()
		{
			switch (Type)
			{
				case EnvironmentType.Production:
					return "prd";
				case EnvironmentType.Uat:
					return "uat";
				case EnvironmentType.Test:
					return "tst";
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
