using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Represents a player
	/// </summary>
	[DataContract]
	// ReSharper disable once ClassNeverInstantiated.Global
	public class Player : PersonInfo
	{
		/// <summary>
		/// Player number as known at the site
		/// </summary>
		[DataMember(IsRequired = true, Name = "pno")]
		public int PlayerId { get; set; }

		/// <summary>
		/// Player shirt number
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "shirtNumber")]
		[JsonConverter(typeof(ShirtNumberConverter))]
		public ShirtNumber ShirtNumber { get; set; }

		/// <summary>
		/// Height of the player in cm
		/// </summary>
		/// <remarks>Not empty, default 0</remarks>
		[DataMember(EmitDefaultValue = false, Name = "height")]
		public int Height { get; set; }

		/// <summary>
		/// Playing position (from LiveStat)
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "playingPosition")]
		public string PlayingPosition { get; set; }

		/// <summary>
		/// Player is a captain or not
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "captain")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool IsCaptain { get; set; }

		/// <summary>
		/// Is the active player playing on the court at the moment
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "active")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool IsOnCourt { get; set; }

		/// <summary>
		/// Started or not
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "starter")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool IsStarter { get; set; }

		/// <summary>
		/// Creates a shallow clone of the current <see cref="Player"/> instance
		/// </summary>
		/// <returns>A shallow clond of the instance</returns>
		public Player Clone()
		{
			// Members inherited from PersonInfo are copied too; ShirtNumber stays shared with the
			// source, since MemberwiseClone copies references and does not duplicate their
			// targets.
			return (Player) MemberwiseClone();
		}
	}
}
