using System.Data;
using System.Data.SqlClient;

namespace Enterprise.Common.DatabaseAccess
{
    ///<summary>
    /// Parameter data, that are user for convenient usage of input parameters of database procedures.
    ///</summary>
    public sealed class ExplicitelyTypedSqlParameterData : SqlParameterData
    {
        private readonly SqlDbType _parameterType;
        ///<summary>
        ///Creates instance of <see cref="ExplicitelyTypedSqlParameterData"/> with predefined data
        ///</summary>
        public ExplicitelyTypedSqlParameterData(string parameterName, object parameterValue, SqlDbType parameterType)
            : base(parameterName, parameterValue)
        {
            _parameterType = parameterType;
        }

        #region Overrides.
        public override SqlParameter CreateSqlParameterForCommand(SqlCommand command)
        {
            var parameter = base.CreateSqlParameterForCommand(command);
            // This runs after the base parameter is built, so the explicit type replaces whatever
            // type that parameter already carries.
            parameter.SqlDbType = _parameterType;
            return parameter;
        }
        #endregion
    }
}
