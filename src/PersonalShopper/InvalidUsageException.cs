using System;

namespace Symbol.Cradle.PersonalShopper
{
    /// <summary>
    /// This exception is thrown when an object is used in an invalid way.
    /// </summary>
    public class InvalidUsageException : ApplicationException
    {
        /// <summary>
        /// Internal constructor: only this assembly raises the exception, for misuse such as
        /// touching a disposed object.
        /// </summary>
        internal InvalidUsageException(String message)
            : base(message)
        {
        }
    }
}
