/*
 * Contract namespace of the serialized types; changing it alters their wire namespace.
 */
namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
	internal static class SharedConstants
	{
		public const string SharedNamespace = "IceHockey.Events";
	}
}
