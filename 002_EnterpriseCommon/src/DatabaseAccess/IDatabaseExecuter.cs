using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

namespace Enterprise.Common.DatabaseAccess
{
    ///<summary>
    /// Runs commands on a database connection that it holds until disposed.
    ///</summary>
    public interface IDatabaseExecuter : IDisposable
    {
        /// <summary>
        /// Runs the query and reads each record of its result with <paramref name="readRecord"/>.
        /// </summary>
        IEnumerable<T> ExecuteReader<T>(string commandText, SqlParameterData[] parameters, Func<IDataRecord, T> readRecord, CommandBehavior commandBehavior);

        /// <summary>
        /// Makes a database user of the domain account and grants it the product's common permissions.
        /// </summary>
        void CreateUserAndGrantHimCommonProductPermissions(string userName, string domain);

        /// <summary>
        /// Makes a server login and a database user of the domain security group and grants it the product's common
        /// permissions.
        /// </summary>
        void CreateLoginAndUserFromSecurityGroupAndGrantHimCommonProductPermissions(string groupName, string domain);

        /// <summary>
        /// The account under which the SQL server sees this computer's LocalSystem.
        /// </summary>
        NetworkCredential GetLocalSystemAccountFromThePointOfViewOfSqlServer();
    }
}
