using System;

namespace Enterprise.Configuration
{
	/// <summary>
	/// The value a subset property gets when the subset is created with default values.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class DefaultPropertyValueAttribute : Attribute
	{
		public DefaultPropertyValueAttribute(object value)
		{
			Value = value;
		}


		public object Value { get; }
	}
}
