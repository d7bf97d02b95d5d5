/*
 * Supplies subsets for the configuration upgrade tests. Defaults builds a subset of a given type
 * filled with default values. Subsets returns a stored subset, or a new default one when none was
 * stored, and Manager adds Load and Save on top. Store and Save both key the dictionary by the
 * subset's interface type, so a later load of that type returns the subset stored or saved last.
 */
using System.Collections.Generic;
using System;
using Enterprise.Configuration.ClientHolder.Interfaces;
using Enterprise.Configuration;

namespace Security.Tests
{
    /// <summary>
    /// The subsets that the configuration upgrade tests hand to the upgrader: the defaults of the subset types,
    /// the stored subsets of the previous version and a configuration manager over them.
    /// </summary>
    internal static class UpgradeTestSubsets
    {
        internal sealed class Defaults : IDefaultSubsetProvider
        {
            private readonly SubsetTypeManager _typeManager;

            public Defaults(SubsetTypeManager typeManager)
            {
                _typeManager = typeManager;
            }

            public object CreateDefaultSubset(Type type)
            {
                // Creates a new object on every call, then fills in the defaults declared for the
                // type.
                object subset = _typeManager.CreateObject(type);
                SubsetTypeManager.SetDefaultValues(subset, type);
                return subset;
            }
        }

        /// <summary>The subsets of the previous version: those stored, else the defaults.</summary>
        internal class Subsets : ISubsetLoader
        {
            /// <summary>
            /// Protected so that Manager can write saved subsets into it.
            /// </summary>
            protected readonly Dictionary<Type, object> Stored = new Dictionary<Type, object>();
            private readonly Defaults _defaults;

            public Subsets(Defaults defaults)
            {
                _defaults = defaults;
            }

            public void Store<T>(Action<T> set)
            {
                // Starts from the defaults, so a test sets only the fields it cares about; storing
                // the same T again replaces the earlier subset.
                var subset = (T)_defaults.CreateDefaultSubset(typeof(T));
                set(subset);
                // Keyed by typeof(T), so T must be the interface type that LoadSubset is later
                // asked for.
                Stored[typeof(T)] = subset;
            }

            public object LoadSubset(Type subsetInterfaceType)
            {
                object subset;
                // A type with nothing stored gets a new default object on each call, so changes
                // made to it are not kept.
                return Stored.TryGetValue(subsetInterfaceType, out subset) ? subset : _defaults.CreateDefaultSubset(subsetInterfaceType);
            }
        }

        internal sealed class Manager : Subsets, IConfigurationManager
        {
            /// <summary>
            /// Every saved subset, in save order and including repeats.
            /// </summary>
            public readonly List<object> Saved = new List<object>();

            public Manager(Defaults defaults)
                : base(defaults)
            {
            }

            public object Load(Type subsetInterface) => LoadSubset(subsetInterface);

            public void Save(object subset)
            {
                Saved.Add(subset);
                // Keyed by the interface the saved object's type implements, so later loads of
                // that interface return the saved object instead of the one stored before.
                Stored[new SubsetTypeManager().GetImplementedInterface(subset.GetType())] = subset;
            }
        }
    }
}
