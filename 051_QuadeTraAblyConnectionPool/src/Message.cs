/*
 * Holds one message to publish: its Ably fields, headers and target channel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuadeTra.Ably.ConnectionPool
{
    public class Message<T>
    {
        public Message()
        {
            // Every new message receives a fresh GUID string as its id, which callers may
            // overwrite.
            MessageId = Guid.NewGuid().ToString();
        }

        // Ably related fields
        public string Name { get; set; }
        public string ClientId { get; set; }
        public string Channel { get; set; }
        public T Data { get; set; }
        public string MessageId { get; set; }
        public string Encoding { get; set; }
        public Dictionary<string, string> Headers { get; set; }

        // Internal fields
        internal Activity Activity { get; set; }
    }
}
