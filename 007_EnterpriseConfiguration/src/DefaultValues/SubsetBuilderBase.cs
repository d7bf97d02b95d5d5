/*
 * Creates a blank T through the injected IObjectCreator and lets a subclass fill it in BuildCore,
 * so Build returns the same instance it created.
 */
namespace Enterprise.Configuration.DefaultValues
{
	public abstract class SubsetBuilderBase<T>
		where T : class
	{
		protected SubsetBuilderBase(IObjectCreator objectCreator)
		{
			SubsetCreator = objectCreator;
		}


		public T Build()
		{
			var createdSubset = SubsetCreator.CreateObject<T>();
			BuildCore(createdSubset);

			return createdSubset;
		}

		protected abstract void BuildCore(T blankInstance);

		protected IObjectCreator SubsetCreator { get; set; }
	}
}
