using System;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
	internal static class AttackDirectionExtensions
	{
		/// <summary>
		/// None maps to itself. Any value not listed here, such as an undefined cast integer,
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static AttackDirection Opposite(this AttackDirection attackDirection) => attackDirection switch
		{
			AttackDirection.None => AttackDirection.None,
			AttackDirection.LeftToRight => AttackDirection.RightToLeft,
			AttackDirection.RightToLeft => AttackDirection.LeftToRight,
			_ => throw new ArgumentOutOfRangeException(nameof(attackDirection), attackDirection, null)
		};
	}
}
