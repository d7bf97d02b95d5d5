/*
 * Checks, creates and deletes performance counter categories. Each call goes through a helper that
 * logs any handled failure at verbose level and returns a default value, so these methods report
 * errors only through the log.
 */
using System;
using System.Diagnostics;

using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Common.PerformanceCounters
{
	public sealed class PerformanceCounterCategoriesManager
	{
		private readonly IComponentLogger _componentLogger;

		public PerformanceCounterCategoriesManager(IComponentLogger componentLogger)
		{
			_componentLogger = componentLogger;
		}

		/// <summary>
		/// A failed check yields default(bool), so an error reads as "does not exist".
		/// </summary>
		public bool CategoryExists(string categoryName)
		{
			return ExecuteIgnoringExceptions(() => PerformanceCounterCategory.Exists(categoryName));
		}

		public void CreateCategory(string categoryName, string categoryHelp, PerformanceCounterCategoryType categoryType, CounterCreationDataCollection counterData)
		{
			ExecuteIgnoringExceptions(() => PerformanceCounterCategory.Create(categoryName, categoryHelp, categoryType, counterData));
		}

		public void DeleteCategory(string categoryName)
		{
			// Delete returns nothing, so the lambda returns true only to fit the Func-based
			// helper.
			ExecuteIgnoringExceptions(() =>
				{
					PerformanceCounterCategory.Delete(categoryName);
					return true;
				}
			);
		}

		/// <summary>
		/// Whatever exception the handler receives is logged and replaced by default(T).
		/// </summary>
		private T ExecuteIgnoringExceptions<T>(Func<T> function)
		{
			return ExceptionHandling.CriticalExceptionSafeHandle(function, exception =>
			{
				_componentLogger.WriteVerbose(exception);
				return default(T);
			});
		}
	}
}
