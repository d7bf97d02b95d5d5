namespace Enterprise.Common.DatabaseAccess
{
    ///<summary>
    /// Runs commands within one transaction.
    ///</summary>
    public interface ITransactionalDatabaseExecuter : IDatabaseExecuter
    {
    }
}
