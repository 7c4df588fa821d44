/*
 * Parameterless exception for writer failures; it carries no message or code.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public class GameFileWriterException : Exception
    {
        public GameFileWriterException() : base() {}
    }
}
