using System;
using System.Data;
using System.Data.Common;

namespace Enterprise.Common.DatabaseAccess
{
    /// <summary>
    /// Checks of the product's database.
    /// </summary>
    public static class DatabaseUtilities
    {
        /// <summary>
        /// Opens a connection to the database and closes it again: <paramref name="onConnectable"/> runs when it
        /// opened, <paramref name="onNotConnectable"/> with the database's error when it did not.
        /// </summary>
        public static void CheckDatabaseConnectability(IDatabaseConnectionFactory databaseConnectionFactory, Action onConnectable, Action<Exception> onNotConnectable)
        {
            try
            {
                using (IDbConnection connection = databaseConnectionFactory.CreateOpenedConnection())
                {
                }
            }
            catch (DbException exception)
            {
                onNotConnectable(exception);
                return;
            }

            onConnectable();
        }
    }
}
