/*
 * Names a game period by type and a number from 1, e.g. ExtraTime:2 in the debugger.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	[DebuggerDisplay("{Type}:{Number}")]
	[DataContract]
	public class Phase
	{
		[DataMember(Name = "number")]
		public int Number { get; set; }
		[DataMember(Name = "type")]
		public PhaseType Type { get; set; }

		public Phase(int number, PhaseType type)
		{
			if (number <= 0) throw new ArgumentOutOfRangeException(nameof(number));
			// Shootout allows only number 1; the parameterless constructor skips both checks.
			if (type == PhaseType.Shootout && number != 1) throw new ArgumentOutOfRangeException(nameof(number));
			Number = number;
			Type = type;
		}

		public Phase()
		{
		}
	}
}
