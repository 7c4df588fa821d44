/*
 * Contract for turning one volleyball event, together with its shared action value, into a
 * sequence of outgoing messages.
 */
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.RemoteData.Contracts;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher
{
    public interface IMessageTranslator
    {
        IEnumerable<IMessage> CreateMessages(VolleyballEvent @event, ISharedActionValue value);
    }
}
