/*
 * Contract for building the array of collector task groups from a given logger.
 */
namespace Enterprise.InfoCollector.Services
{
	public interface ITaskGroupsFactory
	{
		CollectorTaskGroup[] CreateTaskGroups(InfoCollectorLogger logger);
	}
}
