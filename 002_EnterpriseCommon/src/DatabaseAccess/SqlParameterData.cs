using System.Data.SqlClient;

namespace Enterprise.Common.DatabaseAccess
{
    ///<summary>
    /// The name and value of an input parameter of a database command.
    ///</summary>
    public class SqlParameterData
    {
        private readonly string _parameterName;
        private readonly object _parameterValue;

        public SqlParameterData(string parameterName, object parameterValue)
        {
            _parameterName = parameterName;
            _parameterValue = parameterValue;
        }

        /// <summary>
        /// Adds the parameter to the command's parameters and returns it; its type is inferred from the value.
        /// </summary>
        public virtual SqlParameter CreateSqlParameterForCommand(SqlCommand command)
        {
            return command.Parameters.AddWithValue(_parameterName, _parameterValue);
        }
    }
}
