namespace Enterprise.Common.Scheduling.NextTimeCalculators
{
    /// <summary>
    /// Works out when a task runs next.
    /// </summary>
    public interface INextTimeCalculator
    {
    }
}
