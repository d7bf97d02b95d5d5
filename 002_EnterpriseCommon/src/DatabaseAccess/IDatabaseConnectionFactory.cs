using System.Data;

namespace Enterprise.Common.DatabaseAccess
{
    ///<summary>
    /// Opens connections to the product's database.
    ///</summary>
    public interface IDatabaseConnectionFactory
    {
        string ConnectionString { get; }

        IDbConnection CreateOpenedConnection();

        IDatabaseExecuter CreateDatabaseExecuter();

        ITransactionalDatabaseExecuter CreateTransactionScopedDatabaseExecuter();
    }
}
