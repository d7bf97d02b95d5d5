/*
 * Wraps another configuration manager and refuses any subset type marked with ObsoleteAttribute.
 * Both Load and Save check the type first, looking up the attribute with inheritance enabled. A
 * marked type throws ArgumentException before the wrapped manager is called.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Configuration;

namespace Common.Configuration
{
	public sealed class CheckingObsoleteConfigurationManager : IConfigurationManager
	{
		private readonly IConfigurationManager _wrappedConfigurationManager;
		private readonly Type _typeOfAbsoleteAttribute = typeof(ObsoleteAttribute);

		public CheckingObsoleteConfigurationManager(IConfigurationManager configurationManager)
		{
			_wrappedConfigurationManager = configurationManager;
		}

		public object Load(Type subsetInterface)
		{
			ThrowExceptionIfTypeHasObsoleteSubsetAttribute(subsetInterface);
			return _wrappedConfigurationManager.Load(subsetInterface);
		}

		public void Save(object subset)
		{
			// Checks the runtime type of the object being saved, not the interface it was loaded
			// through; a null subset throws here.
			ThrowExceptionIfTypeHasObsoleteSubsetAttribute(subset.GetType());
			_wrappedConfigurationManager.Save(subset);
		}

		private void ThrowExceptionIfTypeHasObsoleteSubsetAttribute(Type subsetInterface)
		{
			if (subsetInterface.IsDefined(_typeOfAbsoleteAttribute, true))
			{
				throw new ArgumentException(string.Format("Subset interface type {0} is obsolete.", subsetInterface.Name), "subsetInterface");
			}
		}
	}
}
