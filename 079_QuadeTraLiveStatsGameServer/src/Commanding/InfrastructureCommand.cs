/*
 * Base for host-level commands, carrying id, correlation and user fields copied from DTOs.
 */
using System;

namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public abstract class InfrastructureCommand
    {
        public Guid Id { get; set; }
        public Guid CorrelationId { get; set; }
        public string UserId { get; set; }
    }
}
