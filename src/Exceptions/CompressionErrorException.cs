/*
 * Defines an exception that carries only a message, passed on to Exception.
 */
using System;

namespace Parser.Exceptions
{
    public class CompressionErrorException : Exception
    {
        public CompressionErrorException(string message) : base(message)
        {
        }
    }
}
