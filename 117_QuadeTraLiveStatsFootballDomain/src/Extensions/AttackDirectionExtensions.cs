/*
 * Gives the reverse attack direction: ToRight and ToLeft swap, Undefined stays Undefined, and any
 * other enum value throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
	internal static class AttackDirectionExtensions
	{
		public static AttackDirection Opposite(this AttackDirection attackDirection) => attackDirection switch
		{
			AttackDirection.Undefined => AttackDirection.Undefined,
			AttackDirection.ToRight => AttackDirection.ToLeft,
			AttackDirection.ToLeft => AttackDirection.ToRight,
			_ => throw new ArgumentOutOfRangeException(nameof(attackDirection), attackDirection, null)
		};
	}
}
