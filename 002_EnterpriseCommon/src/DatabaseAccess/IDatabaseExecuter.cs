using System;
using System.Collections.Generic;
using System.Data;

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
    }
}
