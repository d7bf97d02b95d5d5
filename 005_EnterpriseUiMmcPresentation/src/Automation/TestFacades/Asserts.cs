using System;
using Enterprise.Common;

namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// The checks of the UI autotest facades: a check that fails throws, with its message, and ends the facade's
    /// call, so the test that made it fails.
    /// </summary>
    public static class Asserts
    {
        public static void IsTrue(bool condition, string message)
        {
            Guard.CheckTrue(condition, () => new InvalidOperationException(message));
        }

        public static void IsFalse(bool condition, string message)
        {
            IsTrue(!condition, message);
        }

        public static void AreEquals<T>(T expected, T actual, string message)
        {
            IsTrue(Equals(expected, actual), string.Format("{0} Expected: {1}, actual: {2}.", message, expected, actual));
        }
    }
}
