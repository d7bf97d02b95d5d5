/*
 * Builds per-category checks that ask a shared memoizer whether verbose logging is enabled, using
 * a delegate that is created once in the constructor as the memoizer's value factory.
 */
using PostSharp.Aspects;

namespace Enterprise.Logging.Aop
{
  using System;
  using Common;
  using Common.ExtensionAlgorithms;
  using Common.Threading;
  using Configuration.Subsets.Logging;

  public partial class ShouldLogVerboseDescriber<TLoggerSettingsSubset>
  {
    private readonly Func<string, bool> _isVerboseLoggingEnabledForCategoryCachedDelegate;

    public ShouldLogVerboseDescriber()
    {
      _isVerboseLoggingEnabledForCategoryCachedDelegate = IsVerboseLoggingEnabledForCategory;
    }

    public Func<bool> CreateIsVerboseLoggingEnabledForCategory(string categoryName)
    {
      // Each returned closure reuses the cached delegate, so calling it does not allocate a new
      // method-group delegate.
      return () => _verboseLoggingEnabledMemoizer.GetValue(categoryName, _isVerboseLoggingEnabledForCategoryCachedDelegate);
    }
  }
}
