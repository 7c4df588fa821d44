using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.Client
{
    /// <summary>
    /// Ensures optional function parameter are in the prerequisite state
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// If string is empty it throws an argument exception
        /// </summary>
        public static void ArgumentNotEmptyOrWhiteSpace(string argument, string argumentName)
        {
            // Null, empty and white-space-only strings all throw; a string like "  " counts as
            // empty here.
            if (string.IsNullOrWhiteSpace(argument))
            {
                throw new ArgumentException("Value is empty or consists of white-space characters only.", argumentName);
            }
        }
        
        /// <summary>
        /// If argument is null it throws an argument null exception
        /// </summary>
        public static void ArgumentNotNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// If IComparable argument is not greater than lowerBound it throws an out of range exception
        /// </summary>
        public static void ArgumentGreaterThan<T>(T value, T lowerBound, string argumentName) where T : IComparable<T>
        {
            // Equal values fail too, so the bound itself is excluded; with lowerBound 0, a value
            // of 0 throws and 1 passes.
            if (Comparer<T>.Default.Compare(value, lowerBound) <= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be greater than {lowerBound}.");
            }
        }

        /// <summary>
        /// If IComparable argument is not less than upperBound it throws an out of range exception
        /// </summary>
        public static void ArgumentLowerThan<T>(T value, T higherBound, string argumentName) where T : IComparable<T>
        {
            // Equal values fail, so the bound itself is excluded; with higherBound 100, a value of
            // 100 throws and 99 passes.
            if (Comparer<T>.Default.Compare(value, higherBound) >= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be lower than {higherBound}.");
            }
        }

        /// <summary>
        /// Whether a key counts as a warehouse fixture is decided by Validator; this only turns a
        /// rejection into an exception.
        /// </summary>
        public static void IsDwhFixture(string value)
        {
            if (!Validator.IsDwhFixtureKey(value))
            {
                throw new ArgumentException($"Fixture {value} is not DWH fixture");
            }
        }
    }
}
