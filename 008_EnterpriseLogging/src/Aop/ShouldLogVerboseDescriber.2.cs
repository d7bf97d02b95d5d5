using PostSharp.Aspects;

namespace Enterprise.Logging.Aop
{
  using System;
  using Common;
  using Common.ExtensionAlgorithms;
  using Common.Threading;
  using Configuration.Subsets.Logging;

  [Concurrent]
  public class ShouldLogVerboseDescriber
  {
    private ILoggerSettingsSubset2 _configuration;
    private ConcurrentMemoizer<string, bool> _verboseLoggingEnabledMemoizer = new ConcurrentMemoizer<string, bool>();
    private readonly Func<string, bool> _isVerboseLoggingEnabledForCategoryCachedDelegate;

    public ShouldLogVerboseDescriber()
    {
      _isVerboseLoggingEnabledForCategoryCachedDelegate = IsVerboseLoggingEnabledForCategory;
    }

    public ILoggerSettingsSubset2 Configuration
    {
      [NullIsOk]
      get
      {
        var configuration = _configuration;

        return configuration;
      }
      set
      {
        // Null is rejected here, yet the getter allows null because nothing is assigned until
        // settings are first set.
        AdvancedGuard.CheckValuesNotNull(new { value });
        _configuration = value;
        // A fresh memoizer drops answers cached under earlier settings.
        _verboseLoggingEnabledMemoizer = new ConcurrentMemoizer<string, bool>();
      }
    }

    public Func<bool> CreateIsVerboseLoggingEnabledForCategory(string categoryName)
    {
      // The returned delegate reads the memoizer field on each call, so it keeps working after
      // settings change and picks up the new cache.
      return () => _verboseLoggingEnabledMemoizer.GetValue(categoryName, _isVerboseLoggingEnabledForCategoryCachedDelegate);
    }

    private bool IsVerboseLoggingEnabledForCategory(string categoryName)
    {
      // One read of the property, so the null check and the lookup use the same settings.
      var configuration = Configuration;

      return configuration == null || configuration.MaximumLoggingEnabledComponents.Contains(categoryName);
    }
  }
}
