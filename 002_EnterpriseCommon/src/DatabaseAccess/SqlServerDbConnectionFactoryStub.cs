/*
 * IDatabaseConnectionFactory that returns an empty connection string and throws
 * NotSupportedException from each of its three creation methods, so any attempt to reach a
 * database through it fails at once.
 */
using System;
using System.Data;

namespace Enterprise.Common.DatabaseAccess
{
    /// <summary>
    /// Does nothing. <seealso cref="IDatabaseConnectionFactory"/>
    /// </summary>
    public sealed class SqlServerDbConnectionFactoryStub : IDatabaseConnectionFactory
    {
        #region Implementation of IDatabaseConnectionFactory

        public string ConnectionString
        {
            get { return string.Empty; }
        }

        public IDbConnection CreateOpenedConnection()
        {
            throw new NotSupportedException();
        }

        public IDatabaseExecuter CreateDatabaseExecuter()
        {
            throw new NotSupportedException();
        }
        public ITransactionalDatabaseExecuter CreateTransactionScopedDatabaseExecuter()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
