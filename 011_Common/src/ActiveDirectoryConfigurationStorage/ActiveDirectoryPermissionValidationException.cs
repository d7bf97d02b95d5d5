/*
 * An exception that records the LDAP path and the account of a failed permission check. Both
 * values are set only through the constructor. No message is passed to the base exception, so
 * Message keeps its default text.
 */
using System;

namespace Common.ActiveDirectoryConfigurationStorage
{
  [Serializable]
  public class ActiveDirectoryPermissionValidationException : Exception
  {
    public ActiveDirectoryPermissionValidationException(string ldapPath, string account)
    {
      LdapPath = ldapPath;
      Account = account;
    }

    public string LdapPath
    {
      get
      {
        return ldapPath;
      }

      private set
      {
        ldapPath = value;
      }
    }

    public string Account
    {
      get
      {
        return account;
      }

      private set
      {
        account = value;
      }
    }

    private string ldapPath;

    private string account;

  }
}
