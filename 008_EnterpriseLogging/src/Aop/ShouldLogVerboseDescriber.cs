/*
 * Answers whether verbose logging is on for a category, and caches each answer per category. With
 * no configuration, every category is enabled. Otherwise the category must appear in
 * MaximumLoggingEnabledComponents, compared with invariant culture and ignoring case.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Subsets.Logging;

namespace Enterprise.Logging.Aop
{
	[Concurrent]
	public partial class ShouldLogVerboseDescriber<TLoggerSettingsSubset> : IShouldLogVerboseDescriber
		where TLoggerSettingsSubset : class, ILoggerSettingsSubset2
	{
		private TLoggerSettingsSubset _configuration;

		/// <summary>
		/// may be null
		/// </summary>
		public TLoggerSettingsSubset Configuration
		{
			[NullIsOk]
			get
			{
				return _configuration;
			}
			// A new memoizer replaces the old one, so answers cached under the previous
			// configuration are not reused.
			set
			{
				AdvancedGuard.CheckValuesNotNull(new { value });
				_configuration = value;
				_verboseLoggingEnabledMemoizer = new ConcurrentMemoizer<string, bool>();
			}
		}

		public bool IsVerboseLoggingEnabledForCategory(string category)
		{
			return _verboseLoggingEnabledMemoizer.GetValue(category, () =>
				Configuration == null ||
				Configuration.MaximumLoggingEnabledComponents.Any(item =>
					category.Equals(item, StringComparison.InvariantCultureIgnoreCase)));
		}

		private ConcurrentMemoizer<string, bool> _verboseLoggingEnabledMemoizer = new ConcurrentMemoizer<string, bool>();
	}

	public static class ShouldLogVerboseDescriberExtensions
	{
		/// <summary>
		/// The returned delegate asks again on every call, so it follows later configuration
		/// changes.
		/// </summary>
		public static Func<bool> CreateIsVerboseLoggingEnabledForCategory(this IShouldLogVerboseDescriber shouldLogVerboseDescriber, string categoryName)
		{
			return () => shouldLogVerboseDescriber.IsVerboseLoggingEnabledForCategory(categoryName);
		}
	}
}
