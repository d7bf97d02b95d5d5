/*
 * Decorator that reports int.MaxValue megabytes while a file named "oom.enabler" exists in the
 * product binary directory. Otherwise it returns the decorated provider's figure.
 */
using Enterprise.Common.Aspects.Attributes;

namespace Enterprise.Common.ProcessUtils
{
    [ConstructorCalledOnlyOnceAspect]
    public sealed class TestableProcessMemoryUsageProviderDecorator : IProcessMemoryUsageProvider
    {        
        private readonly IProcessMemoryUsageProvider _decoratedProvider;

        public TestableProcessMemoryUsageProviderDecorator(IProcessMemoryUsageProvider decoratedProvider)
        {
            _decoratedProvider = decoratedProvider;
        }

        public int GetConsumedMemorySizeInMegabytes()
        {
            // The file check runs on every call, before the decorated provider is consulted.
            return SpecialBehaviourFileExistsChecker.DoesFileExistInProductBinaryDirectory("oom.enabler")
                       ? int.MaxValue
                       : _decoratedProvider.GetConsumedMemorySizeInMegabytes();
        }
    }
}
