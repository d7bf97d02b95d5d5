/*
 * Serves read-only storages for subset types whose values are fixed objects passed in at
 * construction. A subset type matches an object when its name equals "I" plus the object's class
 * name. The same lookup backs CanHandle, CanHandleSubsetType and CreateSubsetStorage, and Handle
 * routes every type back to this factory.
 */
using System;
using System.Linq;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Common;

namespace Common.Configuration
{
    public sealed class HardcodedSubsetsFactory :
        ISubsetStorageFactory, ISubsetTypeUnawareStorageFactory, ISpecifiedSubsetHandler
    {
        private readonly object[] _hardcodedSubsets;
        private readonly ISubsetTypeManager _subsetTypeManager;

        public HardcodedSubsetsFactory(ISubsetTypeManager subsetTypeManager, object[] hardcodedSubsets)
        {
            _subsetTypeManager = subsetTypeManager;
            _hardcodedSubsets = hardcodedSubsets;
        }

        private sealed class HardcodedSubsetStorage : ISubsetStorage
        {
            private readonly object _subsetValue;
            private readonly ISubsetTypeManager _typeManager;
            private readonly Type _settingsType;

            public HardcodedSubsetStorage(object subsetValue, Type settingsType, ISubsetTypeManager typeManager)
            {
                _subsetValue = subsetValue;
                _typeManager = typeManager;
				_settingsType = settingsType;
            }

            public Type SettingsType
            {
                get { return _settingsType; }
            }

            public SubsetLoadingResult Load()
            {
                // Each load hands out a fresh clone from the type manager rather than the held
                // object, and Save discards whatever it is given.
                return new SubsetLoadingResult(_typeManager.CloneObjectUntyped(_subsetValue));
            }

            public void Save(object settings)
            {
                // Do nothing.
            }
        }

        private static string GuessInterfaceName(object hardcodedSubset)
        {
            return "I" + hardcodedSubset.GetType().Name;
        }

        private object FindSubsetValue(Type subsetType)
        {
            // Only the short type name is compared, not the namespace, and the first matching
            // object wins. For an object of class MailSettings this matches a type named
            // IMailSettings; if nothing matches, the result is null.
            return _hardcodedSubsets.FirstOrDefault(hardcodedSubset => GuessInterfaceName(hardcodedSubset) == subsetType.Name);
        }

        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            // The lookup runs here once for the check and again for the value, and a type with no
            // matching object fails the guard.
            Guard.CheckTrue(CanHandleSubsetType(settingsType), string.Format("Can not create subset storage for subset type {0}.", settingsType.FullName));
            return new HardcodedSubsetStorage(FindSubsetValue(settingsType), settingsType, _subsetTypeManager);
        }

        public bool CanHandle(Type settingsType)
        {
            return CanHandleSubsetType(settingsType);
        }

        public ISubsetTypeUnawareStorageFactory Handle(Type settingsType)
        {
            return this;
        }

        public bool CanHandleSubsetType(System.Type settingsType)
        {
            return FindSubsetValue(settingsType) != null;
        }
    }
}
