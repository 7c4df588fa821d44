using System;

namespace QuadeTra.LiveStats.Licensing.Exceptions
{
    /// <summary>
    /// Throw this exception if we can't continue to execute
    /// </summary>
    public sealed class LicenseException : Exception
    {
        /// <summary>
        /// Signals that licence handling cannot continue.
        /// </summary>
        public LicenseException(String message)
            : base(message)
        {
        }

        public LicenseException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
