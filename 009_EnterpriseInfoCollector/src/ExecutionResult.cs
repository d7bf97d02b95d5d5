/*
 * Two-valued outcome type with the values Success and Failure.
 */
namespace Enterprise.InfoCollector
{
	public enum ExecutionResult
	{
		Success, Failure
	}
}
