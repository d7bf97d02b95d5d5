using System;

namespace Enterprise.Configuration.Persistence
{
	/// <summary>
	/// Knows the subset interfaces and the classes that implement them.
	/// </summary>
	public interface ISubsetTypeManager : IObjectCreator
	{
		/// <summary>
		/// The subset interface that an object of <paramref name="subsetType"/> implements.
		/// </summary>
		Type GetImplementedInterface(Type subsetType);

		/// <summary>
		/// Creates a blank object that implements the subset interface <paramref name="subsetType"/>.
		/// </summary>
		object CreateObject(Type subsetType);

		/// <summary>
		/// The class whose objects implement the subset interface <paramref name="subsetType"/>.
		/// </summary>
		Type GetImplementationType(Type subsetType);

		/// <summary>
		/// A deep copy of the subset <paramref name="source"/>.
		/// </summary>
		object CloneObjectUntyped(object source);

		/// <summary>
		/// Copies the values of the source's properties onto the target, which keeps its identity.
		/// </summary>
		void ApplyObjectProperties(object source, object target);
	}
}
