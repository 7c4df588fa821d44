/*
 * Value object that pairs an action id with a RelativeOrderDto. Two instances are equal only when
 * both the id and the order match.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal class GameActionRelativePosition : ValueObjectBase
    {
        public int GameActionId { get; }
        public RelativeOrderDto Order { get; }

        public GameActionRelativePosition(int gameActionId, RelativeOrderDto order)
        {
            GameActionId = gameActionId;
            Order = order;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return GameActionId;
            yield return Order;
        }
    }
}
