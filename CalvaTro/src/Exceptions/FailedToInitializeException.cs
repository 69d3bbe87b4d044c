/*
 * Exception type with no message or extra data, marking a failed initialization.
 */
using System;

namespace CalvaTro.Exceptions
{
    public class FailedToInitializeException : Exception
    {
        public FailedToInitializeException() : base()
        {
        }
    }
}
