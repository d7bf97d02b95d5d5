using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Enterprise.Configuration.Validation
{
	/// <summary>
	/// Checks a subset against the validator attributes of its properties.
	/// </summary>
	public interface ISubsetValidator
	{
		ValidationResults Validate(object subset);
	}
}
