/*
 * Event argument pairing a fixture identifier with a message id, both fixed at construction and
 * read-only.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
{
    public class FixtureMessageEventArgs: EventArgs
    {
        public string FixtureId { get; }

        public int MessageId { get; }

        public FixtureMessageEventArgs(string fixtureId, int messageId)
        {
            FixtureId = fixtureId;
            MessageId = messageId;
        }
    }
}
