using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Enterprise.Configuration.Validation
{
	/// <summary>
	/// Checks each property of a subset with the validators that the attributes on the property make, where the
	/// subset's class or the interfaces it implements declare them; the results of all failed checks.
	/// </summary>
	public sealed class SubsetValidator : ISubsetValidator
	{
		public ValidationResults Validate(object subset)
		{
			var validationResults = new ValidationResults();
			var subsetType = subset.GetType();
			foreach (var property in subsetType.GetInterfaces().Concat(new[] { subsetType }).SelectMany(type => type.GetProperties()))
			{
				foreach (ValueValidatorAttribute attribute in property.GetCustomAttributes(typeof(ValueValidatorAttribute), false))
				{
					foreach (var result in attribute.CreateValidator(property.PropertyType).Validate(property.GetValue(subset, null)))
					{
						validationResults.AddResult(result);
					}
				}
			}

			return validationResults;
		}
	}
}
