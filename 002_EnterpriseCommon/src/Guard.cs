using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Checks of conditions that throw when the condition does not hold.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// The value itself, or the exception of the given type that the factory makes when the value is null.
        /// </summary>
        public static T GetNotNull<T, TException>(T value, Func<TException> exceptionFactory)
            where T : class
            where TException : Exception
        {
            CheckTrue(value != null, exceptionFactory);
            return value;
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> named <paramref name="valueName"/> when the value is null.
        /// </summary>
        public static void CheckNotNull(object value, string valueName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(valueName);
            }
        }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> with the condition text when the check is false.
        /// </summary>
        public static void CheckTrue(bool check, string condition)
        {
            if (!check)
            {
                throw new InvalidOperationException("Condition " + condition + " cannot be false");
            }
        }

        /// <summary>
        /// Throws the exception that the factory makes when the check is false.
        /// </summary>
        public static void CheckTrue(bool check, Func<Exception> exceptionFactory)
        {
            if (!check)
            {
                throw exceptionFactory();
            }
        }

        /// <summary>
        /// Throws the exception that the factory makes when the check is false.
        /// </summary>
        public static void CheckTrue<TException>(bool check, Func<TException> exceptionFactory)
            where TException : Exception
        {
            if (!check)
            {
                throw exceptionFactory();
            }
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> named <paramref name="valueName"/> when the value is null.
        /// </summary>
        public static void CheckNotNull(string valueName, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(valueName);
            }
        }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> with the condition text when the check is true.
        /// </summary>
        public static void CheckFalse(bool check, string condition)
        {
            if (check)
            {
                throw new InvalidOperationException("Condition " + condition + " cannot be true");
            }
        }

        /// <summary>
        /// Throws the exception that the factory makes when the check is true.
        /// </summary>
        public static void CheckFalse(bool check, Func<Exception> exceptionFactory)
        {
            CheckTrue(!check, exceptionFactory);
        }

        /// <summary>
        /// Throws <see cref="ArgumentException"/> named <paramref name="valueName"/> when the value is null or empty.
        /// </summary>
        public static void CheckNotEmpty(string value, string valueName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Argument '" + valueName + "' cannot be null or empty.", valueName);
            }
        }
    
        /// <summary>
        /// The value itself, or the exception that the factory makes when the value is null.
        /// </summary>
        public static T GetNotNull<T>(this T value, Func<Exception> exceptionFactory)
            where T : class
        {
            CheckTrue(value != null, exceptionFactory);
            return value;
        }

        /// <summary>
        /// The value itself; throws <see cref="ArgumentNullException"/> named <paramref name="valueName"/> when it is
        /// null.
        /// </summary>
        public static T GetNotNull<T>(this T value, string valueName)
            where T : class
        {
            return GetNotNull(value, () => new ArgumentNullException(valueName));
        }

        /// <summary>
        /// Throws the exception that the factory makes when the value is null.
        /// </summary>
        public static void CheckNotNull(object value, Func<Exception> exceptionFactory)
        {
            CheckTrue(value != null, exceptionFactory);
        }

        /// <summary>
        /// Throws <see cref="ObjectDisposedException"/> naming the object's type once it is disposed.
        /// </summary>
        public static void CheckDisposed(bool disposed, object disposableObject)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(disposableObject.GetType().FullName);
            }
        }

        /// <summary>
        /// The value itself; throws <see cref="ArgumentException"/> named <paramref name="valueName"/> when it is
        /// null or empty.
        /// </summary>
        public static string GetNotEmpty(this string value, string valueName)
        {
            CheckNotEmpty(value, valueName);
            return value;
        }
    }
}
