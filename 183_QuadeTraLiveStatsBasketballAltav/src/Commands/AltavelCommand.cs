/*
 * Base for the commands below: it reorders its arguments for Command and always passes an empty
 * string as the fourth value.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
	[DataContract]
	public abstract class AltavelCommand : Command
	{
		protected AltavelCommand(Guid commandId, Guid correlationId, string fixtureId) 
			: base(fixtureId, commandId, correlationId, string.Empty)
		{
		}
	}
}
