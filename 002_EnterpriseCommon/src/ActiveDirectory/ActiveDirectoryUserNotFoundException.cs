using System;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Thrown when the account looked for is not in Active Directory.
    /// </summary>
    [Serializable]
    public sealed class ActiveDirectoryUserNotFoundException : Exception
    {
        public ActiveDirectoryUserNotFoundException(string message)
            : base(message)
        {
        }
    }
}
