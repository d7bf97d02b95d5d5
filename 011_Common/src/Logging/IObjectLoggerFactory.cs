using Enterprise.Common.Logging;

namespace Common.Logging
{
	/// <summary>
	/// This factory is used to create an object event logger a (<see cref="IObjectLogger{T}"/>).<br/>
	/// Implementations should use this class to create the object logger instead of 
	/// accessing the standard <see cref="ObjectLoggerFactoryEx"/> directly.
	/// </summary>
	public interface IObjectLoggerFactory
	{
		/// <summary>
		/// Creates and initializes an new object event logger.
		/// </summary>
		/// <typeparam name="T">The object type that will be logged.</typeparam>
		/// <param name="componentName">Component name, which path will be appended to the registered log name to build event log path.</param>
		/// <param name="componentLogger">Component logger.</param>
		/// <returns>New event logger.</returns>
		IObjectLogger<T> Create<T>( string componentName, IComponentLogger componentLogger ) where T : struct;
	}
}
