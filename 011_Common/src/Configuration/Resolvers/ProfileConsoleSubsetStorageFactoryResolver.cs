/*
 * Resolves storage for the profile console. An injected handler gets first say on the subset type.
 * If it declines, the shared global rules decide, and file-stored subsets are the last fallback.
 */
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.Resolvers
{
    public sealed class ProfileConsoleSubsetStorageFactoryResolver : SubsetStorageFactoryGlobalResolver
    {
        private readonly ISpecifiedSubsetHandler _specifiedSubsetHandler;

        public ProfileConsoleSubsetStorageFactoryResolver(ISubsetDescriptionProvider subsetDescriptionProvider, IComponentLogger logger,
            ISpecifiedSubsetHandler specifiedSubsetHandler, SubsetStorageFactoryGlobalResolverArguments globalResolverParameters)
            :
            base(subsetDescriptionProvider, logger, globalResolverParameters)
        {
            _specifiedSubsetHandler = specifiedSubsetHandler;
        }

        protected override bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory)
        {
            // Checked before the base rules, so any type the handler accepts bypasses every global
            // trait check, including big-list and stub-installation routing.
            if(_specifiedSubsetHandler.CanHandle(subsetDescription.Type))
            {
                factory = _specifiedSubsetHandler.Handle(subsetDescription.Type);
                return true;
            }

            // The base method sets factory on both outcomes, so the out parameter is already
            // assigned for the checks below.
            if (base.TryInternalResolve(subsetDescription, out factory))
            {
                return true;
            }

            // Reached only after every global rule has declined.
            if (subsetDescription.HasTrait<FileStoredSubsetTrait>())
            {
                factory = Parameters.FileStorageFactory;
                return true;
            }

            return false;
        }
    }
}
